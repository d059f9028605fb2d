using MelleVia.JalsaRia.Common;
using MelleVia.JalsaRia.Devices;
using System;
using System.Collections.Generic;

namespace MelleVia.JalsaRia
{
    /// <summary>  
    /// Описывает основные операции считывателей по спецификации  
    /// </summary>  
    public interface IReaderWrapper: IDisposable
    {
        /// <summary>
        /// The operations every supported reader model must provide.
        /// </summary>
        int ComPortNumber { get; }

        /// <summary>
        /// Кидать ли исключения при ошибках в обращении к ридеру
        /// </summary>
        bool ThrowingExeptionOnError { get; set; }

		string Model { get; }

		void BuzzerAndLEDControl(byte activeTime, byte silentTime, byte times);

		void Dispose();
		
		#region Информация
        ReaderInfo GetReaderInfo();
		/// <summary> 
		/// Получение серийного номера считывателя, сцепленного с драйвером
		/// </summary>
		string GetSerialNumber();

		bool GetGPO(int id);

		bool GetGPI(int id);

		#endregion

		List<InventoryResult> Inventory_G2();
        void SetGPO(int id, bool value);
        ListInventoryResult Inventory_G2(InventoryPredicate predicate);

        /// <summary>
        /// tagIdHex selects the tag, and selectMode picks the memory bank that is protected.
        /// </summary>
        IResult SetCardProtect_G2(string tagIdHex, SelectMode selectMode, SetProtectMode setProtectMode);

        void SetFrequency(byte minValue, byte maxValue);

        byte SetPower(double powerInPercent);

		void SetScanTime(byte time);

        /// <summary>
        /// startWord is a word offset. Hex data is expected in whole 16-bit words, that is,
        /// multiples of 4 hex characters.
        /// </summary>
        IResult WriteCard_G2(string tagIdHex, BankType bankType, string dataHex, byte startWord, string maskHex);

        string GetId();

        /// <summary>
        /// Был ли результат программной блокировкой
        /// </summary>
        bool IsMemoryLocked(IResult writeResult);

        /// <summary>
        /// Сброс результата операции на предупреждение об блокировке памяти
        /// </summary>
        void IsMemoryLockedReset();
    }

    /// <summary>
    /// The numeric values are the bank codes sent to the reader. Do not renumber them.
    /// </summary>
    public enum SelectMode: byte
    {
		Reserve_Kill = 0,

        Reserve_Access = 1,

        EPC = 2,

        TID = 3,

        User = 4,
    }

    /// <summary>
    /// The numeric values are the protection codes sent to the reader.
    /// </summary>
    public enum SetProtectMode: byte
    {
        NoProect = 0,
        AlwaysLock = 1,
        Secured = 2,
        NeverLock =3,
    }
}
