/*
 * Carries a title, message and WpfPopupType; WpfPopupTemplateSelector gives instances of this type
 * the AuthOTPPopupTemplate.
 */
namespace EvviTo.Controls
{
    public class AuthOTPPopupContent
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public WpfPopupType Type { get; set; }
    }
}
