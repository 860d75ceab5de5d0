/*
 * Turns action-message trigger text that contains "Shortcut" into a key-binding trigger. For
 * example, "[Shortcut Control+S]" becomes "Control+S" after the brackets and the word are removed.
 * The last part, S, is the key, and every earlier part, here Control, is OR-ed into the modifiers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EvviTo.Controls;

namespace EvviTo
{
    public static class ShortcutParser
    {
        private static NLogLogger Logger = new NLogLogger(typeof(ShortcutParser));

        public static bool CanParse(string triggerText)
        {
            return !string.IsNullOrWhiteSpace(triggerText) && triggerText.Contains("Shortcut");
        }

        public static System.Windows.Interactivity.TriggerBase CreateTrigger(string triggerText)
        {
            Logger.Debug("Entered CreateTrigger");
            var modifiedTriggerText = triggerText.Replace("[", string.Empty).Replace("]", string.Empty).Replace("Shortcut", string.Empty).Trim();
            var modifierKeys = ModifierKeys.None;

            var keys = modifiedTriggerText.Split('+');
            // Enum.Parse is case-sensitive by default and throws on a name that is not a Key or
            // ModifierKeys value.
            var key = (Key)Enum.Parse(typeof(Key), keys.Last());

            foreach (var k in keys.Take(keys.Count() - 1))
            {
                modifierKeys |= (ModifierKeys)Enum.Parse(typeof(ModifierKeys), k);
            }

            var keyBinding = new KeyBinding(new InputBindingTrigger(), key, modifierKeys);
            return new InputBindingTrigger { InputBinding = keyBinding };
        }
    }
}
