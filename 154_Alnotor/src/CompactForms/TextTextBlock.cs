using System;
using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Хранит непомеченный тегами текст. Определяет, что в него можно входить курсором, является ли текст пробелом и
    /// вложен ли в помеченный как pre
    /// </summary>
    public class TextTextBlock : TextBlock
    {
        readonly string initialText;
        readonly string originalText;
        readonly StringLocalaized displayText;

        public TextTextBlock(string text)
            : base(TextBlockType.Text)
        {
            initialText = text;
            if (text != null && text.IndexOf("&nbsp;") != -1)
            {
                // Replaced before localization, so the lookup key and the displayed text already
                // hold the real non-breaking character.
                displayText = new StringLocalaized(text.Replace("&nbsp;", "\xA0"));
            }
            else
            {
                displayText = new StringLocalaized(text);
            }
            // originalText is the template restored on every refresh; edits through
            // ChangeDisplayText or trimming last only until the next refresh.
            originalText = displayText.Text;
        }

        public string OriginalText { get { return originalText; } }

        public override string DisplayedText
        {
            get { return displayText.Text; }
        }
        /// <summary>
        /// Отображаемый текст, локализованный в рамках используемой реализации ILocalizationResources
        /// </summary>
        public string DisplayedLocalizedText
        {
            get { return displayText.LocalizedText; }
        }

        internal void ChangeDisplayText(string formattedString)
        {
            displayText.Text = formattedString;
        }

        /// <summary>
        /// Формирует из шаблонного текста отображаемый
        /// </summary>
        protected override bool RefreshImpl(object source, ILocalScope localScope, IGlobalScope globalScope, IMath math)
        {
            _lastRefreshLocalScope = localScope;
            displayText.Text = originalText;
            return base.RefreshImpl(source, localScope, globalScope, math);
        }

        /// <summary>
        /// Если текст не обрезан, будет возвращен оригинальный текст, иначе пустая строка
        /// </summary>
        public override string TemplatedText
        {
            get
            {
                // trimmedOut comes from the base class; a block dropped by trimming contributes
                // nothing to the templated output.
                if (!trimmedOut)
                    return initialText;
                return string.Empty;
            }
        }

        public override bool IsWhitespace
        {
            get
            {
                string s = displayText.Text;
                for (int i = 0; i < s.Length; i++)
                {
                    char ch = s[i];
                    // Non-breaking spaces count as content, so a block holding only them is not
                    // treated as whitespace and survives trimming.
                    if (!Char.IsWhiteSpace(ch) || ch == '\xA0')//не обрезаем знаки неразрывного пробела
                        return false;
                }
                return true;
            }
        }

        public override void BeforeTrim()
        {
            base.BeforeTrim();
        }

        public override void TrimStart()
        {
            displayText.Text = displayText.Text.TrimStart();
        }

        public override void TrimEnd()
        {
            displayText.Text = displayText.Text.TrimEnd();
        }

        /// <summary>
        /// Hashes the current displayed text, so the value changes after a refresh, trim or
        /// reformat.
        /// </summary>
        public override int GetHashCode()
        {
            if (displayText.Text == null)
                return 0;
            return displayText.Text.GetHashCode();
        }

        /// <summary>
        /// Таким образом можно не перебирать коллекции строк при отображении строк с динамическим значением
        /// </summary>
        class StringLocalaized
        {
            string value;
            string localizedText;

            public StringLocalaized(string value)
            {
                this.value = value;
                this.localizedText = null;
            }
            public string Text
            {
                get { return value; }
                set
                {
                    // Clearing the cache only when the text really changes keeps the lookup from
                    // repeating for an unchanged value.
                    if (this.value != value)
                        localizedText = null;
                    this.value = value;
                }
            }
            /// <summary>
            /// Текст, локализованный при помощи ILocalizationResource
            /// </summary>
            public string LocalizedText
            {
                get
                {
                    // Null or empty text is never looked up, so LocalizedText stays null for it.
                    if (!string.IsNullOrEmpty(value) && localizedText == null)
                        localizedText = LR.Get(value);
                    return localizedText;
                }
                set
                {
                    this.localizedText = value;
                }
            }
        }
    }
}
