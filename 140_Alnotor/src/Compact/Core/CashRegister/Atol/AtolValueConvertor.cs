/*
 * Turns numeric values used with Atol cash registers into values the application uses: a model
 * code becomes a display name, and a font height setting becomes a byte code. One lazily created
 * instance holds a fixed code-to-name table, filled once in the private constructor. Callers reach
 * both lookups through Instance.
 */
using System.Collections.Generic;


namespace Alnotor.Compact.Core.CashRegister.Atol
{
    public class AtolValueConvertor
    {
        private static AtolValueConvertor _instance;
        public static AtolValueConvertor Instance
        {
            get
            {
                // The instance is built on first access and the same object is returned on each
                // later call.
                if (_instance == null)
                {
                    _instance = new AtolValueConvertor();
                }
                return _instance;
            }
        }

        Dictionary<int, string> _models = new Dictionary<int, string>();
        private AtolValueConvertor()
        {
            InitializeModels();
        }

        private void InitializeModels()
        {
            // This guard stops a repeated call from throwing, because Dictionary.Add rejects a key
            // that is already present.
            if (_models.Count > 0) return;
            _models.Add(14, "ФЕЛИКС-Р Ф");
            _models.Add(15, "ФЕЛИКС-02К / ЕНВД");
            _models.Add(24, "ФЕЛИКС-РК / ЕНВД");
            _models.Add(27, "ФЕЛИКС-3СК");
            _models.Add(30, "FPrint-02K / ЕНВД");
            _models.Add(31, "FPrint-03K / ЕНВД");
            _models.Add(32, "FPrint-88K / ЕНВД");
            _models.Add(35, "FPrint-5200K / ЕНВД");
            _models.Add(47, "FPrint-55K / ЕНВД");
            _models.Add(52, "FPrint-22K / ЕНВД");
            _models.Add(51, "FPrint-11K / ЕНВД");
            _models.Add(53, "FPrint-77K / ЕНВД");
            _models.Add(54, "FPrintPay-01ПТК");
            _models.Add(57, "АТОЛ 25Ф");
            _models.Add(61, "АТОЛ 30Ф");
            _models.Add(62, "АТОЛ 55Ф");
            _models.Add(63, "АТОЛ 22Ф");
            _models.Add(64, "АТОЛ 52Ф");
            _models.Add(65, "АТОЛ 04Ф");
            _models.Add(67, "АТОЛ 11Ф");
            _models.Add(68, "АТОЛ 02Ф");
            _models.Add(69, "АТОЛ 77Ф");
            _models.Add(71, "АТОЛ СМ-02 ПТК / ЕНВД");
            _models.Add(72, "АТОЛ 90Ф");
            _models.Add(73, "FPrint-30K / ЕНВД");
            _models.Add(74, "ЭВОТОР 2Ф");
            _models.Add(75, "АТОЛ 60Ф");
            _models.Add(76, "Казначей ФА");
            _models.Add(77, "АТОЛ 42ФС");
            _models.Add(78, "АТОЛ 15Ф");
            // The codes are not added in ascending order; lookups go by key, so insertion order
            // has no effect.
            _models.Add(25, "ШТРИХ-ФР-К");
            _models.Add(113, "ШТРИХ-LIGHT-ФР-К");
            _models.Add(150, "ШТРИХ-М-ПТК");
            _models.Add(114, "ПИРИТ ФР01К");
            _models.Add(123, "СПАРК-801т");
            _models.Add(128, "ПИРИТ K");
        }

        /// <summary>
        /// Maps the four listed heights to 1 through 4, going from the largest height to the
        /// smallest; for example Height16 gives 3. Any other enum value falls to the default case
        /// and yields 0.
        /// </summary>
        public byte GetFontValue(Warehouse.Atol.FontHeightParam fnt)
        {
            switch (fnt)
            {
                case Warehouse.Atol.FontHeightParam.Height24:
                    return 1;
                case Warehouse.Atol.FontHeightParam.Height20:
                    return 2;
                case Warehouse.Atol.FontHeightParam.Height16:
                    return 3;
                case Warehouse.Atol.FontHeightParam.Height10:
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// A known code returns its table name. Any other code, such as 200, returns the text
        /// LR.Get gives for "Unknown model {0}", with 200 put in place of {0}, so an unlisted code
        /// does not throw here.
        /// </summary>
        public string GetModelName(int modelCode)
        {
            if(_models.ContainsKey(modelCode)) return _models[modelCode];

            return string.Format(LR.Get("Unknown model {0}"), modelCode);
        }
    }
}
