/*
 * Checks whether a color collection fits an expected container serializer and gathers translated
 * problem messages in a pooled string builder. A color count outside the expected range is a hard
 * failure that is shown as an error and returns false. Otherwise, when a different non-null actual
 * serializer is given, mismatched primary color types or names the expected format cannot hold
 * become warnings the user may accept. The result is true when nothing is found or the user
 * confirms.
 */
using System;
using System.Linq;
using Cyotek.Drawing;
using Cyotek.Windows.Forms;

namespace Cyotek.ColorPaletteEditor.Client
{
    internal static class PaletteValidator
    {
        #region Methods

        public static bool ValidateContainers(ColorContainerSerializer expected, ColorContainerSerializer actual, ColorCollection colors)
        {
            int minimum;
            int maximum;
            System.Text.StringBuilder stringBuilder;
            bool result;
            bool invalidCount;
            string description;

            stringBuilder = StringBuilderCache.Acquire(16);

            minimum = expected.Minimum;
            maximum = expected.Maximum;
            invalidCount = !NumericExtensions.Between(colors.Count, minimum, maximum);

            if (invalidCount)
            {
                int count;

                count = colors.Count;
                // When minimum equals maximum, the single-value message is used: with 16 to 16 and
                // 20 colors, it receives 16 and 20.
                stringBuilder.AppendLine(minimum != maximum ? string.Format(TranslationProvider.Translate("NewClientHandler_InvalidColorCount1"), minimum, maximum, count) : string.Format(TranslationProvider.Translate("NewClientHandler_InvalidColorCount2"), maximum, count));
            }

            // The type checks are skipped after a count failure, so that case reports only the
            // count problem.
            if (!invalidCount && expected != actual && actual != null)
            {
                if (!actual.PrimaryColorTypes.SequenceEqual(expected.PrimaryColorTypes))
                {
                    stringBuilder.AppendLine(TranslationProvider.Translate("NewClientHandler_InvalidPrimaryColors"));
                }

                if (HasUnsupported(colors, expected.FormatSupport, FormatSupport.Names, entry => !string.IsNullOrEmpty(entry.Name)))
                {
                    stringBuilder.AppendLine(TranslationProvider.Translate("NewClientHandler_InvalidNames"));
                }
            }

            // No collected text means success without prompting the user.
            result = true;

            if (stringBuilder.Length != 0)
            {
                description = TranslationProvider.TranslateFormat("NewClientHandler_TypeMismatch_Problems", stringBuilder.ToString());

                if (!invalidCount)
                {
                    result = MessageWindow.Confirm(TranslationProvider.TranslateFormat("NewClientHandler_TypeMismatch_Description", description), TranslationProvider.Translate("NewClientHandler_TypeMismatch_Title"));
                }
                else
                {
                    result = false;
                    MessageWindow.Show(description, TranslationProvider.Translate("NewClientHandler_TypeMismatch_Title"), System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            // ToString has already copied the text, so the builder can go back to the cache.
            StringBuilderCache.Release(stringBuilder);

            return result;
        }

        private static bool HasUnsupported(ColorCollection items, FormatSupport support, FormatSupport required, Predicate<ColorEntry> predicate)
        {
            bool result;

            result = false;

            // If the support flags include the required flag, no entry can be unsupported and the
            // scan is skipped. Otherwise the scan stops at the first entry that matches, and an
            // empty collection yields false.
            if ((support & required) == 0)
            {
                foreach (ColorEntry item in items)
                {
                    if (predicate(item))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
