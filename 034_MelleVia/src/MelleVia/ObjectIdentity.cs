using System;
using System.Runtime.InteropServices;
using MelleVia.GS1;
using MelleVia.ISO;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace MelleVia
{
    /// <summary>
    /// Base type for decoded tag identities. Validity comes from both the isValid flag and the
    /// absence of an error message.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]    
    public abstract class ObjectIdentity : MarshalByRefObject, IObjectIdentity
    {
        protected string errorString;
        protected string warningString;
        private bool isValid = true;
        protected ObjectIdentity()
        {}

        private byte[] _savedWrongDecodedArray = null;
        private string _originalTagId = "";

        /// <summary>
        /// Получить оригинальный, декодируемый идентификатор 
        /// </summary>
        [ComVisible(false)]
        public string OriginalTagId { get { return _originalTagId; } }

        /// <summary>
        /// Валидный (корректный) ли идентификатор.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Setting an error string makes the object invalid even if IsValid was set to
                // true.
                return isValid && errorString == null;
            }
            protected set
            {
                isValid = value;
            }
        }

        /// <summary>
        /// Получить корневой тип объекта.
        /// </summary>
        [ComVisible(false)]
        public virtual ObjectIdentityRootType ObjectRootType
        {
            get
            {
                return ObjectIdentityRootType.Unknown;
            }
        }

        /// <summary>
        /// Получить полный конкретный тип объекта.
        /// </summary>
        [ComVisible(false)]
        public virtual ObjectIdentitySubType ObjectSubType
        {
            get
            {
                return ObjectIdentitySubType.Unknown;
            }
        }

        public abstract bool IsGs1EPC
        {
            get;
        }

        /// <summary>
        /// Получить текст ошибки. Если ошибки нет - вернуть текст предупреждения.
        /// </summary>
        public string ErrorString
        {
            get
            {
                if (errorString == null)
                    return warningString;

                return errorString;
            }
        }

        public string BinaryString
        {
            get
            {
                // When an error is present, the error text is returned here instead of binary
                // digits.
                if (errorString != null)
                    return errorString;

                try
                {
                    Byte[] binaryArray = null;
                    // A raw array saved after a faulty decode is shown as received rather than
                    // re-encoded, because re-encoding would not reproduce the original bits. A
                    // copy is made so the saved array is not handed out.
                    if (_savedWrongDecodedArray == null)
                        binaryArray = Encode(true);
                    else
                    {
                        binaryArray = new Byte[_savedWrongDecodedArray.Length];
                        Array.Copy(_savedWrongDecodedArray, binaryArray, binaryArray.Length);
                    }
                    return HexString.GetBinaryString(binaryArray);
                }
                catch (Exception ex)
                {
                    // Encoding failures appear inside the string as bracketed text, so this getter
                    // does not throw.
                    return "[" + ex.Message + "]";
                }
            }
        }

        public byte[] Encode()
        {
            return Encode(true);
        }

        public abstract string GetTypeName();

        public abstract byte[] Encode(bool alignToWords);

        public static ObjectIdentity Decode(string tagId, ushort pc)
        {
            // The PC word decides the scheme: EPCglobal-compliant tags are decoded as EPC using
            // the attribute bits, and others as UII using the AFI. The original id is recorded
            // only when decoding returns an object.
            RfidTag.EPCUII_BANK.PC_FIELD fields = RfidTag.EPCUII_BANK.PC_FIELD.Decode(pc);
            ObjectIdentity result = null;
            if (fields.EPCGlobalCompliant)
                result = Epc.Decode(tagId, fields.AttributeBits, false);
            else
                result = Uii.Decode(tagId, fields.AFI, false);
            if (result != null)
            {
                result._originalTagId = tagId;
            }
            return result;
        }

        /// <summary>
        /// Decodes a tag id read without its PC word (140's Android reader base's call, in no part; written from it): as
        /// an EPCglobal identity of that many words with no attribute bits.
        /// </summary>
        public static ObjectIdentity Decode(string tagId)
        {
            return Decode(tagId, (ushort)(tagId.Length / 4 << 11));
        }

        public abstract string GetEncodedDataDescription();

        /// <summary>
        /// The bits of the identity that its encoding fixes (LLRP's CommandBuilder narrows a filter to them); only Epc
        /// overrides it, so other identities have none.
        /// </summary>
        public virtual bool GetEncodingBitRange(ref MemoryBankBitRange range)
        {
            return false;
        }

        protected void SaveWrongDecodedArray(byte[] data)
        {
            _savedWrongDecodedArray = data;
        }

        protected void ClearWrongDecodedArray()
        {
            _savedWrongDecodedArray = null;
        }

        [ComVisible(false)]
        internal virtual void CorrectOldWrongEncoded()
        { }
    }
}
