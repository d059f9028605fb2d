namespace Alnotor.IntegrationsLib.Newland.NewlandApi
{
    /// <summary>
    /// These numbers identify barcode types and their options to the reader. Each member has a
    /// fixed value, and the list has gaps (105, 110, 114–118 and others are missing), so a new
    /// member must be given its exact number.
    /// </summary>
    internal enum SymID : int
    {
        /* 1D				Barcode Type		Identifier */
        SYMBOLOGY_UPC_A = 1,                                    // UPC-A
        SYMBOLOGY_UPC_E = 2,                                    // UPC-E
        SYMBOLOGY_UPC_E1 = 3,                                   // UPC-E1
        SYMBOLOGY_EAN8 = 4,                                     // EAN-8/JAN-8
        SYMBOLOGY_EAN13 = 5,                                    // EAN-13/JAN-13
        SYMBOLOGY_BOOKLAND = 6,                                 // Bookland EAN
        SYMBOLOGY_SUPPLEMENTAL_CODE = 7,                        // Дополнительный штрих-код 2 или 5 цифр
        SYMBOLOGY_CODE39 = 8,                                   // Код 39
        SYMBOLOGY_CODE93 = 9,                                   // Код 93
        SYMBOLOGY_CODE128 = 10,                                 // Код 128
        SYMBOLOGY_INTERLEAVED2OF5 = 11,                         // Код 2 из 5 с чередованием (I-2 из 5)
        SYMBOLOGY_CODABAR = 12,                                 // Код Codabar
        SYMBOLOGY_CODE11 = 13,                                  // Код 11
        SYMBOLOGY_MSI = 14,                                     // Код MSI-Plessey
        SYMBOLOGY_GS1 = 15,                                     // GS1 DataBar (RSS)
        SYMBOLOGY_PDF417 = 16,                                  // PDF 417
        SYMBOLOGY_ISBT128 = 17,                                 // ISBT 128
        SYMBOLOGY_COMPOSITE_CC_C = 18,                          // Composite Code C
        SYMBOLOGY_MATRIX2OF5 = 19,                              // Код 2 из 5 Matrix
        SYMBOLOGY_DATAMATRIX = 20,                              // Код DataMatrix
        SYMBOLOGY_MAXICODE = 21,                                // Код Maxicode
        SYMBOLOGY_AZTECCODE = 22,                               // Код Aztec
        SYMBOLOGY_MICROPDF = 23,                                // Код Micro PDF
        SYMBOLOGY_QRCODE = 24,                                  // Код QR
        SYMBOLOGY_TRIOPTIC_CODE = 25,                           // Код Трио
        SYMBOLOGY_DISCRETE2OF5 = 26,                            // Код 2 из 5 без чередования (D-2 из 5)
        SYMBOLOGY_USPS4CB = 27,                                 // Гос. служба почты США 4CB/ОНЕ Код Code
        SYMBOLOGY_AUSTRALIA_POST = 28,                          // Austrailian Post
        SYMBOLOGY_UK_POST = 29,                                 // Код Royal mail (UK Post)
        SYMBOLOGY_CHINESE_POST = 30,                            // Код Hong Kong 2 из 5 (Chinese Post)
        SYMBOLOGY_JAPANESE_POST = 31,                           // Код Японский ПОЧТОВЫЙ (Japan Post)
        SYMBOLOGY_NETHERLANDS_POST = 32,                        // KIX (Netherlands Post)
        SYMBOLOGY_KOREAN_POST = 33,                             // Корейский почтовый код
        SYMBOLOGY_US_POSTNET = 34,                              // US POSTNET
        SYMBOLOGY_US_PLANET = 35,                               // US PLANET
        /* Symbology Option */
        SYMBOLOGY_UPC_A_PREAMBLE = 36,                          // Преамбула UPC-A
        SYMBOLOGY_UPC_A_TRANSMIT_CHECK_DIGIT = 37,              // Проверяемый код UPC-A
        SYMBOLOGY_UPC_E_PREAMBLE = 38,                          // Преамбула UPC-E
        SYMBOLOGY_UPC_E_TRANSMIT_CHECK_DIGIT = 39,              // Проверяемый код UPC-E
        SYMBOLOGY_UPC_E1_PREAMBLE = 40,                         // Преамбула UPC-E1
        SYMBOLOGY_UPC_E1_TRANSMIT_CHECK_DIGIT = 41,             // Проверяемый код UPC-E1
        SYMBOLOGY_EAN8_EXTEND = 42,                             // Расширение EAN-8/JAN-8 до EAN-13/JAN-13
        SYMBOLOGY_EAN_TRANSMIT_ISSN = 43,                       // Передача кода ISSN
        SYMBOLOGY_BOOKLAND_ISBN = 44,                           // Номер ISBN
        SYMBOLOGY_SUPPLEMENTAL_REDUNDANCY = 45,                 // Резервирование дополнительных кодов
        SYMBOLOGY_SUPPLEMENTAL_AIM_ID = 46,                     // Передача дополнительных символов
        SYMBOLOGY_CODE39_LENGTH_MIN = 47,                       // Min. длина Code 39
        SYMBOLOGY_CODE39_LENGTH_MAX = 48,                       // Max. длина Code 39
        SYMBOLOGY_CODE39_CHECK_DIGIT = 49,                      // Проверка контрольной цифры Code 39
        SYMBOLOGY_CODE39_TRANSMIT_CHECK_DIGIT = 50,             // Передача контрольной цифры Code 39
        SYMBOLOGY_CODE39_FULL_ASCII = 51,                       // Поддержка Full ASCII
        SYMBOLOGY_CODE93_LENGTH_MIN = 52,                       // Min. длина Code 93
        SYMBOLOGY_CODE93_LENGTH_MAX = 53,                       // Max. длина Code 93
        SYMBOLOGY_CODE128_LENGTH_MIN = 54,                      // Min. длина Code 128
        SYMBOLOGY_CODE128_LENGTH_MAX = 55,                      // Max. длина Code 128
        SYMBOLOGY_CODE128_EMULATION = 56,                       // Эмуляция Code 128
        SYMBOLOGY_INTERLEAVED2OF5_LENGTH_MIN = 57,              // Min. длина I-2 из 5
        SYMBOLOGY_INTERLEAVED2OF5_LENGTH_MAX = 58,              // Max. длина I-2 из 5
        SYMBOLOGY_INTERLEAVED2OF5_CHECK_DIGIT = 59,             // Проверка контрольной цифры I-2 из 5
        SYMBOLOGY_INTERLEAVED2OF5_TRANSMIT_CHECK_DIGIT = 60,    // Передача контрольной цифры I-2 из 5
        SYMBOLOGY_CODABAR_LENGTH_MIN = 61,                      // Min. длина Codabar
        SYMBOLOGY_CODABAR_LENGTH_MAX = 62,                      // Max. длина Codabar
        SYMBOLOGY_CODABAR_CLSI_EDITING = 63,                    // Редактирование CLSI для Codabar
        SYMBOLOGY_CODABAR_NOTIS_EDITING = 64,                   // Редактирование NOTIS для Codabar
        SYMBOLOGY_CODE11_LENGTH_MIN = 65,                       // Min. длина Code 11
        SYMBOLOGY_CODE11_LENGTH_MAX = 66,                       // Max. длина Code 11
        SYMBOLOGY_CODE11_CHECK_DIGIT = 67,                      // Проверка контрольной цифры Code 11
        SYMBOLOGY_CODE11_TRANSMIT_CHECK_DIGIT = 68,             // Передача контрольной цифры Code 11
        SYMBOLOGY_MSI_LENGTH_MIN = 69,                          // Min. длина MSI
        SYMBOLOGY_MSI_LENGTH_MAX = 70,                          // Max. длина MSI
        SYMBOLOGY_MSI_CHECK_DIGIT = 71,                         // One MSI Check Digit
        SYMBOLOGY_MSI_TRANSMIT_CHECK_DIGIT = 72,                // Передача контрольной цифры MSI
        SYMBOLOGY_MSI_CHECK_DIGIT_ALGORITHM = 73,               // Выбор алгоритма контрольной цифры MSI
        SYMBOLOGY_GS1_LIMITED = 74,                             // Ограниченный формат GS1
        SYMBOLOGY_GS1_LIMITED_SECURITY_LEVEL = 75,              // Уровень безопасности формата GS1
        SYMBOLOGY_ISBT128_CONCATENATION = 76,                   // Конкатенация ISBT
        SYMBOLOGY_ISBT128_CHECK_TABLE = 77,                     // Разрешение таблицы конкатенации ISBT
        SYMBOLOGY_ISBT128_CONCATENATION_REDUNDANCY = 78,        // Резервирование конкатенации ISBT
        SYMBOLOGY_MATRIX2OF5_LENGTH_MIN = 79,                   // Min. длина Matrix 2 из 5
        SYMBOLOGY_MATRIX2OF5_LENGTH_MAX = 80,                   // Max. длина Matrix 2 из 5
        SYMBOLOGY_MATRIX2OF5_SUPPLEMENTAL_REDUNDANCY = 81,      // Резервирование дополнительных кодов Matrix 2 из 5
        SYMBOLOGY_MATRIX2OF5_CHECK_DIGIT = 82,                  // Проверка контрольной цифры Matrix 2 из 5
        SYMBOLOGY_MATRIX2OF5_TRANSMIT_CHECK_DIGIT = 83,         // Передача контрольной цифры Matrix 2 из 5
        SYMBOLOGY_COMPOSITE_CC_AB = 84,                         // Передача кодов Composite CC-A и CC-B
        SYMBOLOGY_COMPOSITE_TLC_39 = 85,                        // Передача кодов Composite TLC-39
        SYMBOLOGY_COMPOSITE_UPC = 86,                           // Передача кодов UPC Composite
        SYMBOLOGY_DATAMATRIX_INVERSE = 87,                      // Обратный порядок кодов DataMatrix
        SYMBOLOGY_DATAMATRIX_ONLY = 88,                         // Только стандартные коды DataMatrix
        SYMBOLOGY_DISCRETE2OF5_LENGTH_MIN = 89,                 // Min. длина D-2 из 5
        SYMBOLOGY_DISCRETE2OF5_LENGTH_MAX = 90,                 // Max. длина D-2 из 5
        SYMBOLOGY_US_TRANSMIT_CHECK_DIGIT = 91,                 // Передача контрольной цифры USPS
        SYMBOLOGY_QRCODE_INVERSE = 92,                          // Обратный порядок кодов QR
        SYMBOLOGY_SPECIFIC_SECURITY = 93,                       // Уровень безопасности
        SYMBOLOGY_SPECIFIC_INTERCHARACTER = 94,                 // Разница
        SYMBOLOGY_COUPON_REPORT = 95,                           // Правила для кодов купонов
        SYMBOLOGY_CONVERT_UPCE_TO_A = 96,                       // Преобразование UPC-E в UPC-A
        SYMBOLOGY_CONVERT_UPCE1_TO_A = 97,                      // Преобразование UPC-E1 в UPC-A
        SYMBOLOGY_CONVERT_CODE39_TO_32 = 98,                    // Преобразование Code 39 в Code 32
        SYMBOLOGY_CONVERT_I2OF5_TO_EAN13 = 99,                  // Преобразование I2 из 5 в EAN 13
        SYMBOLOGY_CONVERT_GS1_TO_UPCEAN = 100,                  // Преобразование GS1 в UPC/EAN
        SYMBOLOGY_GS1_DATABAR_EXPANDED = 101,                   // GS1 DataBar расширенный
        SYMBOLOGY_GS1_128_EMULATION_FOR_UCC_COMPOSITE_CODE = 102,   // Эмуляция GS1-128 для компоновочного кода UCC
        SYMBOLOGY_INVERSE_1D = 103,                             // Обратный 1D
        SYMBOLOGY_UPU_FICS_POSTAL = 104,                        // Почтовый код UPU FICS
        /// <summary>
        /// 105 is skipped between INVERSE_1D's neighbours and AZTEC_INVERSE. Do not close the gap
        /// by renumbering.
        /// </summary>
        SYMBOLOGY_AZTEC_INVERSE = 106,                          // Обратный код AZTEC 
        SYMBOLOGY_SPECIFIC_REDUNDANCY_LEVEL = 107,              // Подробный уровень резервирования
        SYMBOLOGY_AUSTRALIA_POST_FORMAT = 108,                  // Формат выходных данных Austrialia Post
        SYMBOLOGY_TRANSMIT_UK_POST_CHECK_DIGIT = 109,           // Проверка контрольной суммы UK Post
        /// <summary>
        /// 110 is skipped here. The values must stay as written.
        /// </summary>
        SYMBOLOGY_USER_SUPPLEMENTAL_1 = 111,                    // Дополнительный код 1
        SYMBOLOGY_USER_SUPPLEMENTAL_2 = 112,                    // Дополнительный код 2
        /// <summary>
        /// The reader's MicroQR type uses 113. This enum's names do not match the CodeId strings in
        /// SymbologiesConfig, such as "MICROQR".
        /// </summary>
        SYMBOLOGY_MICROQR = 113,                                // micro QR
        SYMBOLOGY_CODE32 = 119,                                 // Только для чтения
        SYMBOLOGY_HANXIN = 134,                                 // Код Hanxin
        SYMBOLOGY_HANXIN_INVERSE = 135,                         // Обратный код Hanxin
        /// <summary>
        /// EAN128 is 137, far from CODE128 (10). The two are separate entries with separate
        /// numbers.
        /// </summary>
        SYMBOLOGY_EAN128 = 137,                                 // EAN 128
        /// <summary>
        /// EAN8's check-digit option is 165, far from the other check-digit options (37–41).
        /// </summary>
        SYMBOLOGY_EAN8_TRANSMIT_CHECK_DIGIT = 165,              // Передача контрольной цифры EAN8
        SYMBOLOGY_GS1_DATAMATRIX = 167,                         // Код DataMatrix-GS1
        SYMBOLOGY_GS1_QRCODE = 168,                             // Код QR-GS1
        SYMBOLOGY_DOTCODE = 169,                                // Код DotCode
        SYMBOLOGY_DOTCODE_INVERSE = 170,                        // Обратный код DotCode
        SYMBOLOGY_DOTCODE_MIRROR = 171,                         // Зеркальный код DotCode
    };
}
