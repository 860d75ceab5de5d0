/*
 * Drives a page inside one ChromiumWebBrowser by sending it jQuery scripts built as strings. The
 * scripts can poll until an element exists or has content, read input values, element HTML or
 * selected option text, and set values and then trigger change. Reads go through
 * EvaluateScriptAsync with the code wrapped in a function, so scripts can use return. Writes go
 * through ExecuteJavaScriptAsync and do not wait for a result. Free text placed inside quoted
 * script literals goes through EscapeJS first.
 */
using CefSharp;
using CefSharp.Wpf;
using System;
using System.Threading.Tasks;

namespace EvviTo.Controls.Web{
    public class CefSharpTools
    {

        ChromiumWebBrowser wb;
        /// <summary>
        /// Timeout in milliseconds used by the overloads that take none, and by waitFor when it is
        /// given 0.
        /// </summary>
        int DefaultSeekTimeout = 10000;

        public CefSharpTools(ChromiumWebBrowser chromeBrowser)
        {
            wb = chromeBrowser;
        }

        public async Task<bool> waitFor(String selector)
        {
            return await waitFor(selector, DefaultSeekTimeout, false);
        }

        public async Task<bool> waitFor(String selector, int timeout)
        {
            return await waitFor(selector, timeout, false);
        }



        public async Task<bool> waitForVal(String selector)
        {
            return await waitFor(selector, DefaultSeekTimeout, true);
        }

        public async Task<bool> waitForVal(String selector, int timeout)
        {
            return await waitFor(selector, timeout, true);
        }

        /// <summary>
        /// Polls every 500 ms until the script reports 1 or the timeout runs out. For example, with
        /// a timeout of 10000, after 20 failed checks length reaches 10000, the loop stops and the
        /// method returns false. A negative timeout skips the loop, so no check is made and the
        /// result is false.
        /// </summary>
        public async Task<bool> waitFor(String selector, int timeout, Boolean waitForVal)
        {
            String script = "(function() { if($('" + selector + "').length>0) return 1;else return 0; })();";
            if (waitForVal){
				// An INPUT element counts as ready when its trimmed value is non-blank; any other
				// element counts as ready when its trimmed inner HTML is non-blank.
				script = "(function() { if($('" + selector + "').length>0) { if($('" + selector + "').prop('tagName')=='INPUT'){ return ($.trim($('" + selector + "').val())!='') ? 1 : 0;} else{ return ($.trim($('" + selector + "').html())!='') ? 1 : 0;} }else return 0; })();";
            }
            bool isWaitingcomplete = false;
            int length = 0;
            timeout = (timeout ==0) ? DefaultSeekTimeout : timeout;
            TimeSpan t = TimeSpan.FromMilliseconds(timeout);
            while(!isWaitingcomplete && (length< t.TotalMilliseconds)){
                JavascriptResponse response = await wb.EvaluateScriptAsync(script);
                // A missing response or result counts as not found; otherwise the result is cast
                // to int, since both scripts return 1 or 0.
                int value = (response == null || response.Result == null) ? 0 : (int)response.Result;
                isWaitingcomplete = (value == 1);

                if(!isWaitingcomplete)
                {
                    await Task.Delay(500);
                    length += 500;
                }
            }
            return isWaitingcomplete;
        }

        public void RunJS(String code)
        {
            // Runs the code in the main frame without waiting, so nothing about its result or
            // errors comes back.
            wb.GetMainFrame().ExecuteJavaScriptAsync(code, "about:blank", 1);
        }

        public async Task<string> EvalJS(String code)
        {
            // The wrapper function lets callers use return. The result is trimmed text, or null
            // when the script returns nothing.
            String scode = "(function() { " + code + " })();";

            JavascriptResponse val = await wb.EvaluateScriptAsync(scode);
            String ret = (val.Result != null) ? val.Result.ToString().Trim() : null;
            return ret;
        }


        public async void PutVal(String selector, String value)
        {
            // The value is inserted as a raw script expression, so a string value must arrive
            // already quoted; the change event lets page handlers see the new value.
            String code = "$('" + selector + "').val(" + value + "); $('" + selector +"').trigger('change');";
            RunJS(code);
        }

        public async Task<String> GetVal(String selector)
        {
            String code = "if ($('" + selector + "').prop('tagName')=='INPUT') return $('" + selector + "').val(); else return $('" + selector + "').html();";
            String val = await EvalJS(code);
            return val;
        }

        public async Task<String> GetSelVal(String selector)
        {
            String code = "return $('" + selector + " option:selected').val();";
            String val = await EvalJS(code);
            return val;
        }


        /// <summary>
        /// When a label selector is given, the label's for attribute becomes an id selector, and
        /// that control's selected option text is read.
        /// </summary>
        public async Task<String> GetSelText(String selector, Boolean isLabelSelector)
        {
            if (isLabelSelector)
            {
                String forValue = await EvalJS("return $('" + selector + "').attr('for')");
                selector = "#" + forValue;
            }
            String code = "return $('" + selector + " option:selected').text();";
            String val = await GetSelText((selector));
            return val;

        }

        public async Task<String> GetSelText(String selector)
        {
            String code = "return $('" + selector + " option:selected').text();";
            String val = await EvalJS(code);
            return val;
        }

        public  String getOptionSelectorCode(String selector, String text)
        {
            // Selects every option whose HTML exactly equals the text and fires change; the code
            // is returned for the caller to run.
            return "var text1='" + EscapeJS(text) + "'; $('" + selector + "').filter(function(){ return $(this).html()==text1;}).prop('selected', true).change(); ";

        }


        public async void LoginToGSTN(String username, String password)
        {
            //Fill username and password text boxes.
            bool ready = await waitFor("#username");
            String code = "";
            code = "$('#username').val('" + EscapeJS(username) + "');$('#username').trigger('change');";
            RunJS(code);
            await Task.Delay(1000);
            code = "$('#user_pass').val('" + EscapeJS(password) + "');$('#user_pass').trigger('change');";
            RunJS(code);
        }

        private static String EscapeJS(String value)
        {
            if (value == null) return null;
            // Backslashes are doubled first so that the backslashes added for quotes and line
            // breaks are not doubled again, which lets the text sit inside a single-quoted script
            // literal.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }



    }
}
