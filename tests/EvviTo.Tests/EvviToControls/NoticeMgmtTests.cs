/*
 * Checks that the text before the first underscore of every alert code is a code in
 * NoticeMgmt.ModuleCodeList.
 */
using System.Linq;
using EvviTo.Controls;
using Xunit;

namespace EvviTo.Tests.EvviToControls
{
    public class NoticeMgmtTests
    {
        [Fact]
        public void EveryNoticeCodePrefix_IsAListedModule()
        {
            var prefixes = NoticeMgmt.AlertCodeList.Select(a => a.Code.Split('_')[0]).Distinct();
            Assert.Empty(prefixes.Where(p => !NoticeMgmt.ModuleCodeList.Any(m => m.Code == p)));
        }
    }
}
