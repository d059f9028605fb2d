namespace Alnotor.IntegrationsLib.Newland.NewlandApi
{
    /// <summary>
    /// These values identify decoder modes. The values are given explicitly and must not be
    /// renumbered.
    /// </summary>
    public enum ModeId : int
    {
        // Режимы работы декодера
        // Возможные значения режима:
        //   ON [Включено]
        //   OFF [Выключено]
        BARCODE_MODE_PREFIX = 0x01F4, // Префикс
        BARCODE_MODE_SUFFIX = 0x01F5, // Постфикс
        BARCODE_MODE_SOUND = 0x01F6, // Подача прерывания декодера
        BARCODE_MODE_TRIGGER = 0x01F7, // Кнопка триггера
        BARCODE_MODE_AIMER = 0x01F8, // Визир 
        BARCODE_MODE_ILLUMINATION = 0x01F9, // Подсветка
        BARCODE_MODE_DECODE_TIMEOUT = 0x01FA, // Длительность работы декодера будет автоматически отключено когда истекло время задержкиdecode
        /// <summary>
        /// The values are not contiguous: prefix to timeout run from 0x01F4 to 0x01FA, and the next
        /// group starts at 0x021F. New entries must use the exact number, not the next free one.
        /// </summary>
        BARCODE_MODE_PREAMBLE = 0x021F, // Преамбула
        BARCODE_MODE_POSTAMBLE = 0x0220, // Постамбула
        BARCODE_MODE_DATA_WEDGE_MODE = 0x0221, // Выбор режима клавиатуры эмуляции. Игнорируется, если драйвер работает в режиме \"Эмуляция клавиатуры\"
        BARCODE_MODE_DATA_WEDGE_TYPE = 0x0223, // Выбор раскладки клавиатуры при эмуляции. При включении эмуляции драйвер автоматически переводит устройство в режим \"Эмуляция клавиатуры\"
        BARCODE_MODE_PICKLIST = 0x0224, // Выбор режима картинка в картинке. При включении режима драйвер автоматически переводит в режим \"без немедленной автоматической передачи\".
        BARCODE_MODE_ILLUMINATION_LEVEL = 0x0231, // Настройка яркости  
        BARCODE_MODE_MULTI_DECODE = 0x023C, // Включение нескольких декодов
        BARCODE_MODE_BARCODE_TO_READ = 0x023D, // Количество читаемых штрих-кодов 
        BARCODE_MODE_FULL_READ = 0x023E, // Возможность включить декодер постоянно, те же сканирование перезапускается автоматически после завершения предыдущей
        /// <summary>
        /// As the existing comment says, with this mode the FNC1 character is replaced by a chosen
        /// character.
        /// </summary>
        BARCODE_MODE_FNC1 = 0x0240, // Символ FNC1 будет заменен на выбранный символ.
        BARCODE_MODE_KEYBOARD_TYPE = 0x0241, // раскладка клавиатуры
        BARCODE_MODE_TRANSMIT_CODE_ID_CHARACTER = 0x0243, // Настройка отправки Code ID символьной прошивки 
        BARCODE_MODE_INTER_CHARACTER_DELAY = 0x0244, // Время задержки между знаками
        BARCODE_MODE_SCAN_INTERVAL_TIME = 0x0245, // Время задержки между сканированиями
    };
}
