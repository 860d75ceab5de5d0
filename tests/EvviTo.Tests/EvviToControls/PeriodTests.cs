/*
 * Checks the financial-year helpers in Shared: years run from 1 April to 31 March, and the FY
 * licence check is tested at and beyond a licensed year.
 */
using System;
using EvviTo.Controls;
using Xunit;

namespace EvviTo.Tests.EvviToControls
{
    public class PeriodTests
    {
        [Fact]
        public void FinancialYear_RunsAprilToMarch()
        {
            // 10 March 2022 still falls in the year that began in April 2021.
            Assert.Equal("2021-2022", Shared.GetFinancialYearFromInvoiceDate(new DateTime(2022, 3, 10)));
            Assert.Equal("2022-2023", Shared.GetFinancialYearFromInvoiceDate(new DateTime(2022, 4, 1)));
            Assert.Equal(new DateTime(2021, 4, 1), Shared.FYStartDate("2021-2022"));
            Assert.Equal(new DateTime(2022, 3, 31), Shared.FYEndDate("2021-2022"));
        }

        [Fact]
        public void FYLicence_CoversItsYearAndEarlierOnly()
        {
            // A 2023-2024 licence covers 2022-2023 but not the later 2024-2025.
            Assert.True(Shared.CheckFYLicenseAvailable("2023-2024", "2022-2023"));
            Assert.False(Shared.CheckFYLicenseAvailable("2023-2024", "2024-2025"));
            // An empty licence year with LicVersion false is expected to give false.
            Assert.False(Shared.CheckFYLicenseAvailable("", "2024-2025", LicVersion: false));
        }
    }
}
