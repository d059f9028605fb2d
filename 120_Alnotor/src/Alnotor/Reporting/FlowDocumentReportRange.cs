using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Alnotor.Reporting
{
    /// <summary>
    /// A repetitive range of a report template: the part of the document (by symbol offsets from
    /// its start) that the report builder repeats for each item of the collection at SourcePath,
    /// the item being VariableName meanwhile. Saved with the template (public properties).
    /// </summary>
    public class FlowDocumentReportRange
    {
        FlowDocumentReportTemplate report;

        public FlowDocumentReportRange()
        {
        }

        public FlowDocumentReportRange(TextRange range)
        {
            SetRange(range);
        }

        public string SourcePath { get; set; }

        public string VariableName { get; set; }

        public int StartOffset { get; set; }

        public int EndOffset { get; set; }

        public FlowDocumentReportTemplate Report { get { return report; } }

        internal void AcceptReport(FlowDocumentReportTemplate report)
        {
            this.report = report;
        }

        /// <summary>Covers the given text from now on.</summary>
        public void SetRange(TextRange range)
        {
            TextPointer documentStart = range.Start.DocumentStart;
            StartOffset = documentStart.GetOffsetToPosition(range.Start);
            EndOffset = documentStart.GetOffsetToPosition(range.End);
        }

        public TextPointer GetStart(FlowDocument document)
        {
            return document.ContentStart.DocumentStart.GetPositionAtOffset(StartOffset) ?? document.ContentEnd;
        }

        public TextPointer GetEnd(FlowDocument document)
        {
            return document.ContentStart.DocumentStart.GetPositionAtOffset(EndOffset) ?? document.ContentEnd;
        }

        public TextRange GetContent(FlowDocument document)
        {
            return new TextRange(GetStart(document), GetEnd(document));
        }

        /// <summary>The range's content as XAML, to insert copies of it.</summary>
        public byte[] GetXamlData(FlowDocument document)
        {
            using (var stream = new MemoryStream())
            {
                GetContent(document).Save(stream, DataFormats.Xaml);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Moves the offsets with an edit of the document: text added or removed before the range
        /// shifts it, inside the range it grows or shrinks it.
        /// </summary>
        public void UpdateOffsets(TextChangedEventArgs e)
        {
            foreach (TextChange change in e.Changes)
            {
                int delta = change.AddedLength - change.RemovedLength;
                if (change.Offset < StartOffset)
                    StartOffset = System.Math.Max(change.Offset, StartOffset + delta);
                if (change.Offset < EndOffset || (change.Offset == EndOffset && change.Offset == StartOffset))
                    EndOffset = System.Math.Max(StartOffset, EndOffset + delta);
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", VariableName, SourcePath);
        }
    }

    /// <summary>
    /// A report template file: its name and the template, loaded when first read.
    /// </summary>
    public class FlowDocumentReportTemplateDescriptor
    {
        FlowDocumentReportTemplate reportTemplate;

        /// <summary>The folder where the user's own templates are saved.</summary>
        public static string UserDefinedTemplateFolder { get; set; }

        public FlowDocumentReportTemplateDescriptor(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }

        public FlowDocumentReportTemplate ReportTemplate
        {
            get
            {
                if (reportTemplate == null)
                    reportTemplate = FlowDocumentReportTemplate.Load(FileName);
                return reportTemplate;
            }
        }

        /// <summary>Reads the template file again on the next read of ReportTemplate.</summary>
        public void Reload()
        {
            reportTemplate = null;
        }

        public override string ToString()
        {
            return Path.GetFileNameWithoutExtension(FileName);
        }
    }

    /// <summary>
    /// Transliteration of Russian text into Latin letters (for symbologies without Cyrillic).
    /// </summary>
    public static class Transliteration
    {
        static readonly string[] latin =
        {
            "a", "b", "v", "g", "d", "e", "zh", "z", "i", "y", "k", "l", "m", "n", "o", "p", "r", "s", "t", "u",
            "f", "kh", "ts", "ch", "sh", "shch", "", "y", "", "e", "yu", "ya",
        };

        public static string FromRusToLat(string text)
        {
            return FromRusToLat(text, TransliterationType.Gost);
        }

        public static string FromRusToLat(string text, TransliterationType type)
        {
            if (text == null) return null;
            var result = new System.Text.StringBuilder(text.Length);
            foreach (char c in text)
            {
                char lower = char.ToLowerInvariant(c);
                string lat;
                if (lower >= 'а' && lower <= 'я')
                    lat = latin[lower - 'а'];
                else if (lower == 'ё')
                    lat = type == TransliterationType.ISO ? "yo" : "e";
                else
                {
                    result.Append(c);
                    continue;
                }
                if (type == TransliterationType.ISO && lower == 'х') lat = "h";
                if (char.IsUpper(c) && lat.Length > 0)
                    lat = char.ToUpperInvariant(lat[0]) + lat.Substring(1);
                result.Append(lat);
            }
            return result.ToString();
        }
    }
}
