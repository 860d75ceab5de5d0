// Stand-in for Caliburn.Micro 1.x: the text form of Message.Attach, e.g.
// "[Event Loaded] = [Action DockingManagerLoaded($dataContext)]; [Event Closing] = [Action App_Closing($source, $eventArgs)]".
// Splits it into messages, triggers, method names and parameter texts. Pure text handling: works without WPF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Caliburn.Micro
{
    internal static class MessageText
    {
        /// <summary>The messages of an attach text, split at ';' outside brackets, parentheses and quotes.</summary>
        public static List<string> SplitMessages(string text)
        {
            return SplitTopLevel(text ?? string.Empty, ';');
        }

        /// <summary>Splits "[Event X] = [Action Y]" into its trigger and action text; the trigger is null when the message is only an action.</summary>
        public static KeyValuePair<string, string> SplitTriggerAndAction(string message)
        {
            var parts = SplitTopLevel(message, '=');
            if (parts.Count == 1)
                return new KeyValuePair<string, string>(null, parts[0]);
            if (parts.Count == 2)
                return new KeyValuePair<string, string>(parts[0], parts[1]);
            throw new FormatException("Message text has more than one '=': " + message);
        }

        /// <summary>"[Event Loaded]" gives ("Event", "Loaded").</summary>
        public static KeyValuePair<string, string> ParseTrigger(string triggerText)
        {
            var inner = Unbracket(triggerText);
            var space = inner.IndexOfAny(new[] { ' ', '\t' });
            if (space < 0)
                return new KeyValuePair<string, string>(inner, string.Empty);
            return new KeyValuePair<string, string>(inner.Substring(0, space), inner.Substring(space + 1).Trim());
        }

        /// <summary>"[Action Save($dataContext, 'a, b')]" or "Save($dataContext)" gives the method name and the parameter texts.</summary>
        public static KeyValuePair<string, List<string>> ParseAction(string actionText)
        {
            var inner = actionText.Trim();
            if (inner.StartsWith("[", StringComparison.Ordinal))
            {
                inner = Unbracket(inner);
                if (inner.StartsWith("Action", StringComparison.OrdinalIgnoreCase))
                    inner = inner.Substring("Action".Length).Trim();
            }
            var open = inner.IndexOf('(');
            if (open < 0)
                return new KeyValuePair<string, List<string>>(inner, new List<string>());
            var close = inner.LastIndexOf(')');
            if (close < open)
                throw new FormatException("Missing ')' in action text: " + actionText);
            var name = inner.Substring(0, open).Trim();
            var args = inner.Substring(open + 1, close - open - 1);
            var parameters = string.IsNullOrWhiteSpace(args) ? new List<string>() : SplitTopLevel(args, ',');
            return new KeyValuePair<string, List<string>>(name, parameters);
        }

        /// <summary>
        /// The value of a literal parameter text: 'quoted' text, true/false, null or a number. False when the text
        /// is none of these (a special value such as $eventArgs, or the name of an element).
        /// </summary>
        public static bool TryParseLiteral(string text, out object value)
        {
            value = null;
            if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
            {
                value = text.Substring(1, text.Length - 2);
                return true;
            }
            if (string.Equals(text, "true", StringComparison.OrdinalIgnoreCase)) { value = true; return true; }
            if (string.Equals(text, "false", StringComparison.OrdinalIgnoreCase)) { value = false; return true; }
            if (string.Equals(text, "null", StringComparison.OrdinalIgnoreCase)) return true;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) { value = i; return true; }
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) { value = d; return true; }
            return false;
        }

        private static string Unbracket(string text)
        {
            var t = text.Trim();
            if (t.StartsWith("[", StringComparison.Ordinal) && t.EndsWith("]", StringComparison.Ordinal))
                t = t.Substring(1, t.Length - 2);
            return t.Trim();
        }

        private static List<string> SplitTopLevel(string text, char separator)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            int brackets = 0, parens = 0;
            bool quoted = false;
            foreach (var c in text)
            {
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted)
                {
                    if (c == '[') brackets++;
                    else if (c == ']') brackets--;
                    else if (c == '(') parens++;
                    else if (c == ')') parens--;
                    else if (c == separator && brackets == 0 && parens == 0)
                    {
                        AddPart(parts, current);
                        continue;
                    }
                }
                current.Append(c);
            }
            AddPart(parts, current);
            return parts;
        }

        private static void AddPart(List<string> parts, StringBuilder current)
        {
            var part = current.ToString().Trim();
            if (part.Length > 0)
                parts.Add(part);
            current.Clear();
        }
    }
}
