using System.Linq;
using EvviTo.Controls;
using Xunit;

namespace EvviTo.Tests.EvviToControls
{
    public class SharedListsTests
    {
        [Fact]
        public void MonthList_TurnsAFilingPeriodIntoItsMonth()
        {
            // As the export sheets write a period "MMYYYY": month name, "-", year.
            var period = "022024";
            var text = SharedLists.MonthList.FirstOrDefault(x => x.Code == period.Substring(0, 2)).Name + "-" + period.Substring(2);
            Assert.Equal("Feb-2024", text);
            Assert.Equal(12, SharedLists.MonthList.Count);
            Assert.Equal("All", SharedLists.MonthListWithAll.First(x => x.Code == "00").Name);
        }

        [Fact]
        public void CodeLists_HoldTheGstCodesTheScreensCheck()
        {
            Assert.Equal("Maharashtra", SharedLists.StateCodeList.First(x => x.Code == "27").Name);
            Assert.Empty(SharedLists.StateCodeList.Where(x => x.Code == "99"));
            Assert.Equal("Yes", SharedLists.YesNoList.First(x => x.Code == "Y").Name);
            Assert.Equal("NOS", SharedLists.UQCList.First(x => x.Name == "NUMBERS").Code);
            Assert.Equal("Processed with Error", SharedLists.StatusCodeList.First(x => x.Code == "PE").Name);
            Assert.Equal("Regular", ListCodeItem.E_InwardSupplyTypes.First(x => x.Code == "R").Text);
        }
    }
}
