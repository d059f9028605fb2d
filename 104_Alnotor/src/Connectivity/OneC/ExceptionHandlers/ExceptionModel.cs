/*
 * Holds the reason and two description texts of an error. When the reason is "402" and the
 * description contains the fixed bad-login phrase, it rewrites both texts through TR.Translate.
 * The constructor runs Localize only after all three values are set.
 */
using System;
using System.Globalization;
using System.Linq;
using MultiLang;

namespace Alnotor.Connectivity.OneC.ExceptionHandlers
{
    public class ExceptionModel
    {
        /// <summary>
        /// http-код от 1С, перед заголовком ошибки
        /// </summary>
        private const string HTTP_ERROR_402_FROM_1C = "Неправильное имя пользователя или пароль";

        public ExceptionModel(string reason, string description, string innerDescription)
        {
            Reason = reason;
            Description = description;
            InnerDescription = innerDescription;
            // The match is exact and ordinal, so any other code leaves the texts as given. Reason
            // must not be null here.
            if (Reason.Equals("402"))
                Localize();
        }

        public string Description { get; private set; }

        public string InnerDescription { get; private set; }

        public string Reason { get; }

        /// <summary>
        /// Локализует ошибку, если в тексте присутствует http-код ошибки 
        /// </summary>
        private void Localize()
        {          
            if (Description.Contains(HTTP_ERROR_402_FROM_1C))
            {
                Description = TR.Translate("BqJ8cQ-15", Description);
                string[] lsDates = { "до ", "until " };
                var isLocalize = false;
                // Markers are tried in order, and the date is the text after the first match of a
                // marker. Once one parses, isLocalize ends the loop.
                foreach (var date in lsDates)
                {
                    if (isLocalize)
                        break;

                    var time = InnerDescription.Split(new string[] { date }, StringSplitOptions.None);
                    if (time.Length > 1)
                    {
                        var validTime = time[1];
                        var format = "dd.MM.yyyy HH:mm:ss";
                        // The text after the marker must be exactly dd.MM.yyyy HH:mm:ss with
                        // nothing trailing. On failure the text is still replaced, and the next
                        // marker is searched in that replaced text.
                        if (DateTime.TryParseExact(validTime, format, CultureInfo.InvariantCulture, DateTimeStyles.None,
                                out var timeDate))
                        {
                            InnerDescription = String.Format(TR.Translate("BqJ8cZ-15", InnerDescription) + "{0}", timeDate);
                            isLocalize = true;
                        }
                        else
                        {
                            InnerDescription = TR.Translate("BqJ8cZ-15", InnerDescription);
                        }
                    }    
                }        
            }
        }
    }
}
