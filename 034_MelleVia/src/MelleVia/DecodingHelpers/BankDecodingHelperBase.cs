/*
 * Defines the shared decoder contract and the result object that every decoder fills. Subclasses
 * implement the four bank-specific decode methods. The base class maps each BankDecodingMethod
 * value onto one of them, and can also run every method on one string and collect the results.
 * BankDecodingResultNode carries the input, the method and format used, success or failure text,
 * and the decoded object. It can also turn itself into lines for a text log, including a bit-level
 * view of hex input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MelleVia.DecodingHelpers
{
    /// <summary>
    /// Базовый класс для декодирования тегов
    /// </summary>
    [ComVisible(false)]
    public abstract class BankDecodingHelperBase: IBankDecodeingHelper
    {
        /// <summary>
        /// All four are called through the virtual Decode(data, method) switch. A subclass's
        /// override therefore decides what each BankDecodingMethod does for that input format.
        /// </summary>
        public abstract BankDecodingResultNode DecodeEPCFull(string data);
        public abstract BankDecodingResultNode DecodeEPCTagIdGs1ISO(string data, bool isEpc);
        public abstract BankDecodingResultNode DecodeEPCTagIdPC(string data);
        public abstract BankDecodingResultNode DecodeTID(string data);

        public virtual ICollection<BankDecodingResultNode> Decode(string data)
        //метод для UI: пытается декодировать строку различными декодерами
        {
            List<BankDecodingResultNode> result = new List<BankDecodingResultNode>();
            // Every member of BankDecodingMethod is tried in declaration order. Adding a member to
            // the enum without a matching case below makes this loop throw NotSupportedException.
            foreach (BankDecodingMethod decMethod in Enum.GetValues(typeof(BankDecodingMethod)))
            {
                // A failed decode is not skipped: the decoders shown here return a node with
                // ResultIsOK false. Only a null return is left out of the list.
                BankDecodingResultNode node = this.Decode(data, decMethod);
                if (node != null)
                {
                    result.Add(node);
                }
            }
            return result;
        }

        public virtual BankDecodingResultNode Decode(string data, BankDecodingMethod decMethod)
        {
            // GS1 and ISO share one implementation and differ only in the isEpc flag. true selects
            // the GS1 form, false selects the ISO form.
            switch (decMethod)
            {
                case BankDecodingMethod.EpcFullBank:
                    {
                        return this.DecodeEPCFull(data);
                    }
                case BankDecodingMethod.EpcPCTagId:
                    {
                        return this.DecodeEPCTagIdPC(data);
                    }
                case BankDecodingMethod.EpcTagIdGS1:
                    {
                        return this.DecodeEPCTagIdGs1ISO(data, true);
                    }
                case BankDecodingMethod.EpcTagIdIso:
                    {
                        return this.DecodeEPCTagIdGs1ISO(data, false);
                    }
                case BankDecodingMethod.TID:
                    {
                        return this.DecodeTID(data);
                    }
                default:
                    {
                        throw new NotSupportedException("Неизвестный метод декодирования банка " + decMethod.ToString());
                    }
            }
        }
    }

    /// <summary>
    /// Класс результата декодирования
    /// </summary>
    [ComVisible(false)]
    public class BankDecodingResultNode
    {
        /// <summary>
        /// Set by the decoder that produced the node; DecodeMethodDescr turns it into a display
        /// label.
        /// </summary>
        private BankDecodingMethod _decodeMethod;
        /// <summary>
        /// Exposed as ConvertorType; only HexString makes GetDetailedDescription add the binary
        /// expansion of Data.
        /// </summary>
        private BankDecodingDataType _decodeDataType;

        private string _data;
        private bool _resultIsOK;
        private string _result;
        private string _resultDescription;
        private object _resultObject;

        /// <summary>
        /// Метод декодирования
        /// </summary>
        public BankDecodingMethod DecodeMethod
        {
            get { return _decodeMethod; }
            set { _decodeMethod = value; }
        }

        /// <summary>
        /// Описание метода
        /// </summary>
        public string DecodeMethodDescr
        {
            get
            {
                // Any value outside the five known methods gives an empty label rather than an
                // exception.
                switch (this.DecodeMethod)
                {
                    case BankDecodingMethod.EpcFullBank:
                        {
                            return "EPC (весь банк)";
                        }
                    case BankDecodingMethod.EpcPCTagId:
                        {
                            return "EPC (PC + TagId)";
                        }
                    case BankDecodingMethod.EpcTagIdGS1:
                        {
                            return "EPC (GS1 TagId)";
                        }
                    case BankDecodingMethod.EpcTagIdIso:
                        {
                            return "EPC (ISO TagId)";
                        }
                    case BankDecodingMethod.TID:
                        {
                            return "TID";
                        }
                    default:
                        {
                            return "";
                        }
                }
            }
        }

        public BankDecodingDataType ConvertorType
        {
            get { return _decodeDataType; }
            set { _decodeDataType = value; }
        }

        public string Data
        {
            get { return _data; }
            set { _data = value; }
        }

        public bool ResultIsOK
        {
            get { return _resultIsOK; }
            set { _resultIsOK = value; }
        }

        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public void SetErrorResult(string errorMessage)
        {
            // Result keeps at most the first 100 characters of the message inside "ошибка (…...)".
            // The full text goes to ResultDescription. A 250-character message therefore shows 100
            // characters in Result and all 250 in the description.
            this.Result = String.Format("ошибка ({0}...)", errorMessage.Substring(0, Math.Min(errorMessage.Length, 100)));
            this.ResultDescription = errorMessage;
            this.ResultIsOK = false;
        }

        public string ResultDescription
        {
            get { return _resultDescription; }
            set { _resultDescription = value; }
        }

        public object ResultObject
        {
            get { return _resultObject; }
            set { _resultObject = value; }
        }

        /// <summary>
        /// Возвращает EAN13 при успешном декодировании. Если недоступно - пустую строку.
        /// </summary>
        public string ResultEAN13
        {
            get
            {
                // A failed node returns an empty string before ResultSgtin is read. Any exception
                // while reading EAN13 also yields an empty string.
                if (!this.ResultIsOK) return "";
                try
                {
                    if (ResultSgtin == null) return "";
                    return ResultSgtin.EAN13;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Возвращает объект SGTIN, если есть. Ели нет, то null
        /// </summary>
        public GS1.Epc.Sgtin ResultSgtin
        {
            get
            {
                if (!this.ResultIsOK) return null;
                // Null unless the decoder stored an Sgtin instance as ResultObject. The TID
                // decoder stores none, for example.
                return this.ResultObject as GS1.Epc.Sgtin;
            }
        }

        /// <summary>
        /// Дополнительная информация (напр, URI)
        /// </summary>
        public ICollection<string> ResultExInfo
        {
            get { return this._resultExInfo; }
        }
        /// <summary>
        /// Filled by the decoders, for example with the URI of a decoded EPC. It is created with
        /// the node, so ResultExInfo is never null.
        /// </summary>
        private List<string> _resultExInfo = new List<string>();

        private void AddBinarySourceData(ICollection<string> result)
        {
            // Only hex input gets the bit view. Conversion errors, such as a non-hex character in
            // Data, are swallowed, so the log still gets its remaining lines.
            if (this.ConvertorType == BankDecodingDataType.HexString)
            {
                try
                {
                    // The first line shows the plain bit string. The second, from
                    // HexToBinaryString, puts a space after every 8 bits, e.g. "3A00" gives
                    // "00111010 00000000".
                    string binstr = BankDecodingStringFormat.Instance.HexStringToBinString(this.Data);
                    result.Add("Двоичная строка данных: " + binstr);
                    result.Add("Двоичная строка данных c разделением: " +
                        BankDecodingStringFormat.Instance.HexToBinaryString(this.Data, 8));
                }
                catch (Exception)
                { 
                }
            }
        }
        /// <summary>
        /// Возвращает расширенное словесное описание, для текстового лога.
        /// </summary>
        public ICollection<string> GetDetailedDescription()
        {
            // Lines come out in a fixed order: the input, the optional bit views, success or error
            // text, then every extra-info entry.
            List<string> result = new List<string>();
            result.Add("Данные: " + this.Data);
            this.AddBinarySourceData(result);

            if (ResultIsOK)
                result.Add("Успешно: " + this.ResultDescription);
            else
                result.Add("Ошибка: " + this.ResultDescription);

            foreach (string info in this.ResultExInfo)
            {
                result.Add(info);
            }
            return result;
        }
    }

}
