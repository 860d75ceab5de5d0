using OpenQA.Selenium;

namespace GenerateUDIN
{
    public partial class DriverforAutomation
    {
        // Opens the given address in the browser this driver started.
        public void Navigate(string url)
        {
            driver.Navigate().GoToUrl(url);
        }

        // Types the text into the page element with the given id.
        public void PerformsendKeysById(string elementId, string text)
        {
            driver.FindElement(By.Id(elementId)).SendKeys(text);
        }
    }
}
