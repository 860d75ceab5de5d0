// Stand-in for Syncfusion.DocIO.DLS.IParagraphItem: an item inside a paragraph (a text range is
// one), giving the paragraph that holds it.
namespace Syncfusion.DocIO.DLS
{
    public interface IParagraphItem
    {
        WParagraph OwnerParagraph { get; }
    }

    public partial interface IWTextRange : IParagraphItem
    {
    }
}
