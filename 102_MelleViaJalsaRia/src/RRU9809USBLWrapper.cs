/*
 * Wraps the native RRU9809 driver for one RFID reader. A constructor opens a COM port, either
 * auto-detected or given, and fills the port number, handle and reader address. Every later driver
 * call passes these back. Each call runs through ExecuteHelper.Execute together with the
 * ThrowingExeptionOnError flag. Inventory_G2 splits the driver's length-prefixed tag list and, for
 * each tag, optionally reads PC, TID and user memory through Read, retrying shorter reads on one
 * tag error code. Dispose closes the handle and marks it -1, and GetSerialNumber closes and then
 * reopens the port around its serial lookup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Core.Helpers;
using MelleVia.JalsaRia.Common;
using MelleVia.JalsaRia.Devices;
using MelleVia.JalsaRia.Helpers;

namespace MelleVia.JalsaRia
{ 
    /// <summary>
    /// Обертка для функций считывателя RRU9809USB-L
    /// </summary>
    public class RRU9809USBLWrapper : IDisposable, IReaderWrapper
	{
        #region Константы

        /// <summary>
        /// Наименование модели для работы с методом Connect
        /// </summary>
        public const string ModelStatic = "RRU9809USB-L";

        #endregion

        #region PInvoke enternal функции

        /// <summary>
        /// Opens the given port and writes the reader address and connection handle back through
        /// the ref parameters; the second constructor and GetSerialNumber both rely on those
        /// outputs.
        /// </summary>
        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int OpenComPort(
			Int32 port,
            ref byte address,
            byte baud,
            ref Int32 frmHandle
        );

        /// <summary>
        /// Like OpenComPort, but the driver also chooses the port and reports it back through the
        /// port ref, which is how comPortNumber gets set in the parameterless constructor.
        /// </summary>
        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int AutoOpenComPort(
            ref Int32 port,
            ref byte address,
            byte baud,
            ref Int32 frmHandle
        );

        /// <summary>
        /// Fills the two-byte version array and each ref byte; GetReaderInfo passes all of them in
        /// initialised to zero.
        /// </summary>
        [DllImport( "RRU9809.dll", CallingConvention = CallingConvention.StdCall )]
        private static extern int GetReaderInformation(
            ref byte comAdr,
            byte[] versionInfo,
            ref byte readerType,
            ref byte trType,
            ref byte dmaxfre,
            ref byte dminfre,
            ref byte powerdBm,
            ref byte scanTime,
            Int32 frmComPortindex );

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        [Obsolete("Вызывает исключение в драйвере")]
        private static extern int CloseComPort();

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int CloseSpecComPort(int frmHandle);

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int WriteComAdr(
		[In]
		[Out]
		ref byte address,
		[In]
		ref byte comAdrData,
		// Handle 
		Int32 frmHandle);

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int WriteScanTime(
		[In]
		[Out]
		ref byte address,
		[In]
		ref byte scanTime,		  
		// Handle 
		Int32 frmHandle);

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int SetPowerDbm(
		[In]
		[Out]
		ref byte address,
		byte powerDbm,		  
		// Handle 
		Int32 frmHandle);

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 Writedfre(
            [In]
            [Out]
            ref byte	address,
            [In]
            ref byte	dmaxfre,
            [In]
            ref byte	dminfre,
            System.Int32 frmHandle);

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int Writebaud(
            [In]
		[Out]
		ref byte address,
            [In]
		ref byte baud,
            Int32 frmHandle);

        /// <summary>
        /// Shares its name with the public Inventory_G2 methods, and the compiler tells them apart
        /// by parameter list. Tag data is written into the caller's buffer, and totallen and
        /// cardNum come back through refs.
        /// </summary>
        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr Inventory_G2(
            [In]
            [Out]
            ref byte address,
            [Out]
            byte[] EPClenandEPC,
            ref Int32 totallen,
            ref Int32 cardNum,
            Int32 frmHandle
            );

        /// <summary>
        /// The data array must already be sized to receive num words; Read allocates two bytes per
        /// word.
        /// </summary>
        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int ReadCard_G2(
            [In]
            [Out]
            ref byte address,
            [In]
            byte[] EPC,
            [In]
            Byte mem,
            [In]
            Byte wordPtr,
            [In]
            Byte num,
            [In]
            byte[] password,
            [In]
            Byte maskadr,
            [In]
            Byte maskLen,
            [In]
            Byte maskFlag,
            [Out]
            byte[] data,
            [In]
            Byte EPClength,
            [In, Out]
            ref Int32 errorcode,
            Int32 frmHandle);	


        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int WriteCard_G2(
            [In]
            [Out]
	        ref byte address,
            [In]
            byte[] EPC,
            [In]
            Byte mem,
            [In]
            Byte wordPtr,
            [In]
            Byte Writedatalen,
            [In]
            byte[] Writedata,
            [In]
            byte[] Password,
            [In]
            Byte maskadr,
            [In]
            Byte maskLen,
            [In]
            Byte maskFlag,
            [In, Out]
            ref Int32 WrittenDataNum,
            [In]
            Byte EPClength,
            [In, Out]
            ref Int32 errorcode,
            Int32 frmHandle);

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern int SetCardProtect_G2(
            [In]
            [Out]
            ref byte address,
            [In]
            byte[] EPC,
            [In]
            SelectMode select,
            [In]
            SetProtectMode setProtect,
            [In]
            byte[] Password,
            [In]
            byte maskadr,
            [In]
            byte maskLen,
            [In]
            byte maskFlag,
            [In]
            byte EPClength,
            [In, Out]
            ref Int32 errorcode,
            Int32 frmHandle);

                

        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 Inventory_6B(
            [In]
		[Out]
		ref byte	address,
            [In]
		byte[] ID_6B,
            [In]
		int		frmHandle
            );

        [DllImport("RRU9809.dll")]
        private static extern Int32 inventory2_6B(
            [In]
            [Out]
	ref byte	address,
            [In]
	byte	condition,
            [In]
	byte	startAddress,
            [In]
	byte	mask,
            [In]
	byte[]	conditionContent,
            [Out]
	byte[]	ID_6B,
            [In, Out]
	ref int	cardnum,
            [In]
	int		frmHandle
            );


        [DllImport("RRU9809.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 ReadCard_6B(
            [In]
            [Out]
		ref byte			address,
            [In]
		byte[]				ID_6B,
            [In]
		byte				startAddress,
		byte				num,
            [Out]
		byte[]				data,
            [In, Out]
		ref int				errorcode,
            [In]
		int					frmHandle
            );


        [DllImport( "RRU9809.dll", CallingConvention = CallingConvention.StdCall )]
        private static extern int BuzzerAndLEDControl(
            ref byte address,
            byte activeTime,
            byte silentTime,
            byte times,
            // Handle 
            Int32 frmHandle );

        #endregion

        #region Закрытые поля

        /// <summary>
        /// Stays -1 until a port is opened, and AutoOpenComPort overwrites it with the port it
        /// found; GetSerialNumber reopens this port.
        /// </summary>
        private int comPortNumber = -1;
        /// <summary>
        /// Dispose treats -1 as already closed, which lets it be called more than once.
        /// </summary>
        private int readerHandle = -1;  // Хэндлер подключения к считывателю.
        private byte readerAddress;     // Адрес, абстрактный аргумент методов. 
        #endregion

        #region Конструкторы
        /// <summary>
        /// В конструкторе автоматически определяется компорт и открывается
        /// </summary>
        public RRU9809USBLWrapper()
        {
            // The same baud byte 5 is passed in both constructors and when GetSerialNumber reopens
            // the port.
            byte baud = 5;
            // ThrowingExeptionOnError cannot have been set yet inside a constructor, so it is
            // still false here and the outcome is returned as a Result for Test to check.
            Result result = ExecuteHelper.Execute(this, this.ThrowingExeptionOnError
					              , () => AutoOpenComPort(ref comPortNumber, ref readerAddress, baud, ref readerHandle));

            // Test releases the port if initialisation fails or the reader is the wrong type, so a
            // failed constructor does not leave the port open.
            Test(result);
        }


        /// <summary>
        /// В конструкторе явно указывается компорт
        /// </summary>
        /// <param name="comPortNumber"></param>
        public RRU9809USBLWrapper( int comPortNumber)
        {
            // Stored before opening so ComPortNumber and GetSerialNumber see the requested port
            // even though OpenComPort does not report one back.
            this.comPortNumber = comPortNumber;

            byte baud = 5;
            Result result = ExecuteHelper.Execute(this, ThrowingExeptionOnError
					            , () => OpenComPort(comPortNumber, ref readerAddress, baud, ref readerHandle));

            Test(result);
        }

        /// <summary>
        /// Runs after a port open and accepts the reader only when the reported ReaderType is 0x08
        /// or 0x09. Any failure, including errors from GetReaderInfo, disposes the wrapper and
        /// rethrows.
        /// </summary>
        private void Test(Result result)
        {
            try
            {
                ExecuteHelper.TestInitError(result);
                ReaderInfo info = GetReaderInfo();
                if (info.ReaderType != 0x08 && info.ReaderType != 0x09)
                {
                    Dispose();
                    throw new InvalidOperationException("Считыватель не модели " + Model);
                }
            }
            catch
            {
                // When the type check has already called Dispose, readerHandle is -1 by now, so
                // this second Dispose returns at once.
                Dispose();
                throw;
            }
        }
        #endregion

        #region Доступ к внутренним данным

        /// <summary>
        /// Номер Com-порта на котором работает считыватель
        /// </summary>
        public int ComPortNumber
        {
            get { return comPortNumber; }
        }

        /// <summary>
        /// Выбрасывать исключение вместо сохранения кода ошибки в <see cref="RFID.JalsaRia.Common.Result"/>.
        /// </summary>
        public bool ThrowingExeptionOnError { get; set; }


        /// <summary>
        /// Поддерживаемая модель
        /// </summary>
        public string Model
        {
            get
			{
				return ModelStatic;
			}
        }

        #endregion

        #region Методы
        /// <summary>
        /// Информация о считывателе
        /// </summary>
        public ReaderInfo GetReaderInfo()
        {
            // Массив с данными
            byte[] version = new byte[2];
            byte readerType = 0x00;
            byte trType = 0x00;
            byte dmaxfre = 0x00;
            byte dminfre = 0x00;
            byte powerdBm = 0x00;
            byte scanTime = 0x00;

            ExecuteHelper.Execute( this, this.ThrowingExeptionOnError
            									, () => GetReaderInformation(
                ref readerAddress,
                version,
                ref readerType,
                ref trType,
                ref dmaxfre,
                ref dminfre,
                ref powerdBm,
                ref scanTime,
                readerHandle ) );

            // PowerInPercent puts the raw value on a 0..13 scale: 13 gives 100, and 6 gives about
            // 46.15. SetPower uses the inverse mapping.
            return new ReaderInfo(readerType, version, dmaxfre, dminfre, powerdBm, scanTime) { PowerInPercent = powerdBm / 13.0 * 100 };
        }

		/// <summary>
		/// Функция установки времени скана (облучения антенны)
		/// </summary>
		/// <param name="time">Машинное значене времени</param>
		public void SetScanTime( byte time )
		{
            // Only the lower bound is checked. A byte cannot exceed 255, so any value from 3 to
            // 255 reaches the driver.
            if (time < 0x03)
            {
                throw new ArgumentOutOfRangeException( "Переданный аргумент вне диапазона, так как меньше минимально допустимого значения 3" );
            }

			ExecuteHelper.Execute(this, this.ThrowingExeptionOnError
									, () => WriteScanTime(ref readerAddress, ref time, readerHandle));
		}

        /// <summary>
        /// Устанавливает диапазон сканирования в единицах
        /// </summary>
        /// <param name="minValue">Значение в диапазоне от 0 до 62</param>
        /// <param name="maxValue">Значение в диапазоне от 0 до 62</param>
        public void SetFrequency( byte minValue, byte maxValue )
        {
            // Ordering is checked before range, so (70, 5) fails as an ordering error, not a range
            // error.
            if (minValue > maxValue)
            {
                throw new ArgumentException("Минимальное значение не может быть больше максимального");
            }

            // Because min is at most max by this point, it is enough for max to be at most 62. For
            // example, (5, 10) passes and (5, 63) throws.
            if (minValue > 62 || maxValue > 62)
            {
                throw new ArgumentOutOfRangeException( "Переданный аргумент вне диапазона, так как должен быть не больше 62" );
            }

            byte min = minValue;
            byte max = maxValue;

            // Writedfre takes the maximum before the minimum, so max is passed first. The copies
            // exist because the driver takes them by ref.
            ExecuteHelper.Execute(this, ThrowingExeptionOnError
                , () => Writedfre(ref readerAddress, ref max, ref min, readerHandle));
        }	
        
        /// <summary>
        /// Установить выходную мощность
        /// </summary>
        /// <param name="powerInPercent">Мощность в диапазоне от 0.0 до 100.0.</param>
        public byte SetPower(double powerInPercent)
        {
            // Maps 0..100 percent onto 0..13 with Math.Round's default to-even rounding. For
            // example, 50% gives 6.5, which rounds to 6, and 100% gives 13. Input outside 0..100
            // is not rejected before the byte cast.
            byte power = (byte)Math.Round(powerInPercent / 100.0 * 13);

            ExecuteHelper.Execute(this, ThrowingExeptionOnError, () => SetPowerDbm(ref readerAddress, power, readerHandle));

            return power;
        }

        /// <summary>
        /// Сканировать метки
        /// </summary>
        public List<InventoryResult> Inventory_G2()
        {
            // A default predicate decides which extra banks each tag gets read from; the list
            // returned is the ListInventoryResult built by the overload below.
            return Inventory_G2(new InventoryPredicate());
        }

        /// <summary>
        /// Сканировать метки и считать ячейки на чтение по условию
        /// </summary>
        /// <param name="predicate">Условие: какие ячейки сканировать</param>
        public ListInventoryResult Inventory_G2( InventoryPredicate predicate )
        {
            // Fixed 5000-byte receive buffer handed to the driver. The parsing below trusts
            // totallen to stay within it.
            byte[] totalPCandEPCandTID = new byte[5000]; // "массив считанных данных"
            Int32 totallen = 0;
            Int32 cardNum = 0;

            // The driver's return value is not inspected. An empty result is recognised only
            // through totallen being 0.
            Inventory_G2(ref readerAddress, totalPCandEPCandTID, ref totallen, ref cardNum, readerHandle);

            ListInventoryResult ret = new ListInventoryResult();
            
            if( totallen == 0 )
            {
                return ret;
            }

            Int32 TotalLoopCount = 0;
            // The buffer is a sequence of records, each a length byte followed by that many ID
            // bytes. For example, [3,a,b,c,2,d,e] with totallen 7 yields IDs abc and de. The
            // cursor moves past the length byte and then past the ID.
            do 
            {
                int len = totalPCandEPCandTID[TotalLoopCount];
                ++TotalLoopCount;

                byte[] tagId = new byte[len];
                for (int count = 0; count < len; count++) 
                {
                   tagId[count] = totalPCandEPCandTID[TotalLoopCount + count];
                }
                TotalLoopCount += len;

				// Any exception while reading one tag's banks is swallowed, so that tag is left
				// out of the result and scanning goes on with the next record.
				try
				{
					// The PC read is one word from word 1 of the EPC bank. It has no retry, so a
					// failure here drops the tag.
					byte[] readPC = predicate.ReadPCBits 
										? Read(tagId, BankType.EPC, startWord: 1, countWords: 1) 
										: null;

					byte[] readTid = null;
					bool success = false;
					// On tag error 0x03 the TID length shrinks by 2 words and the read is tried
					// again, so 6 goes to 4, then 2, then 0. At 0 the loop stops with readTid
					// null. The shortened length is written into the predicate, so later tags in
					// this scan and later calls start from it. Any other ReadException escapes to
					// the per-tag catch.
					do
					{
						try
						{
							readTid = predicate.ReadTID
									  ? Read(tagId, BankType.TID, startWord: 0, countWords: predicate.TIDLength)
									  : null;
							success = true;
						}
						catch (ReadException rex)
						{
							if( rex.ReadResult.TagErrorCode == 0x03 )
							{
								predicate.TIDLength = (byte)Math.Max(0, predicate.TIDLength - 2);	// попробовать прочитать короче
							}
							else
							{
								throw;	// пробросить дальше
							}
						}
					} while (!success && predicate.TIDLength > 0);

					// The user-bank read follows the same shrink-and-retry rule from word 0, and
					// also saves the reduced UserLength into the predicate.
					success = false;
					byte[] readUser = null;
					do
					{
						try
						{
							readUser = predicate.ReadUser 
									   ? Read(tagId, BankType.UserBank, 0, predicate.UserLength) 
									   : null;
							success = true;
						}
						catch (ReadException rex)
						{
							if (rex.ReadResult.TagErrorCode == 0x03)
							{
								predicate.UserLength = (byte)Math.Max(0, predicate.UserLength - 2);	// попробовать прочитать короче
							}
							else
							{
								throw;	// пробросить дальше
							}
						}
					} while (!success && predicate.UserLength > 0);

					// Banks that were not requested, or whose retries shrank to zero, are passed
					// as null.
					InventoryResult result = new InventoryResult(tagId, readPC, readTid, readUser);

					ret.Add(result);
				}
				catch (Exception)
				{
					// ignore
				}
			} 
            while (TotalLoopCount < totallen);

			return ret;
		}


		/// <summary>
		/// Функция чтения блока данных из тега
		/// </summary>
		/// <param name="tagId">Идентификатор тега</param>
		/// <param name="type">Банк памяти: reserved, EPC, TID, User</param>
		/// <param name="startWord">Начальное слово банка памяти</param>
		/// <param name="countWords">Сколько слов прочитать</param>
		/// <returns>Данные из указанной ячейки</returns>
        private byte[] Read(byte[] tagId, BankType type, byte startWord, byte countWords)
        {
			// The driver writes its tag error code into errorCode, which is also handed to Execute
			// by ref so the returned Result can carry it.
			int errorCode = 0;
			
			// A word is two bytes, so a 3-word read needs a 6-byte buffer.
			byte[] data = new byte[countWords * 2];	// слов * байт в слове
			// The mask arguments are all zero, and the EPC length is taken from the byte length of
			// tagId.
			Result ret = ExecuteHelper.Execute(this, ThrowingExeptionOnError
				, () => ReadCard_G2(
					ref readerAddress,
					tagId,
					(byte)type,
					startWord,
					countWords,
					new byte[8],
					maskadr: 0x00,
					maskLen: 0x00,
					maskFlag: 0x00,
					data: data,
					EPClength: (byte)tagId.Length,
					errorcode: ref errorCode,
					frmHandle: readerHandle ), ref errorCode);

            // Throws whatever the ThrowingExeptionOnError setting, so Inventory_G2 can inspect
            // ReadResult.TagErrorCode to decide whether to retry.
            if( ret.Error )
            {
                throw new ReadException(ret);
            }

			return data;
        }

        /// <summary>
        /// Writes hex data to a bank of the given tag. Driver failures come back in the returned
        /// IResult, and IsMemoryLocked reads its lock flag. maskHex is not used.
        /// </summary>
        public IResult WriteCard_G2(string tagIdHex, BankType bankType, string dataHex, byte startWord, string maskHex)
		{
		    // Four hex characters make one 16-bit word, so "ABCD12" is rejected while "ABCD1234"
		    // is accepted.
		    if (dataHex.Length % 4 != 0)
		    {
		        throw new RfidException(SR.HexWordsAlignError);
		    }

            // When writing the EPC bank from word 1, the first word of the data is replaced with
            // 3000, so "ABCD1122" becomes "30001122". This assumes at least one word of data.
            if (bankType == BankType.EPC && startWord == 1)
            {
                dataHex = "3000" + dataHex.Substring(4);
            }

            byte[] tagId = HEXHelper.StringToByteArray(tagIdHex);
		    byte[] data = HEXHelper.StringToByteArray(dataHex);

		    // The driver reports the number of words written into WrittenDataNum. It is read
		    // nowhere after the call.
		    Int32 WrittenDataNum = -1;
		    int errorCode = 0;

		    // The write length is the data length in bytes, for example 4 for "30001122". The EPC
		    // length is half the hex length, so 24 hex characters give 12.
		    Result result= ExecuteHelper.Execute(this, ThrowingExeptionOnError
		        , () => WriteCard_G2(
		            ref readerAddress,
		            tagId,
		            (byte) bankType,
		            startWord,
		            (byte) data.Length,
		            data,
		            new byte[8],
		            maskadr: 0x00,
		            maskLen: 0x00,
		            maskFlag: 0x00,
		            WrittenDataNum: ref WrittenDataNum,
		            EPClength: (byte) (tagIdHex.Length / 2),
		            errorcode: ref errorCode,
		            frmHandle: readerHandle),
		        ref errorCode
		        );

            return result;
		}

        public IResult SetCardProtect_G2(string tagIdHex, SelectMode selectMode, SetProtectMode setProtectMode)
        {
            byte[] tagId = HEXHelper.StringToByteArray(tagIdHex);
            // Derived from the hex string, not from the parsed array, so it stays correct only for
            // an even-length hex ID.
            byte epcLength = (byte)(tagIdHex.Length / 2);
		    int errorCode = 0;

            return ExecuteHelper.Execute(this, ThrowingExeptionOnError
                , () => SetCardProtect_G2(
                    ref readerAddress, 
                    tagId, 
                    selectMode, 
                    setProtectMode,
                    Password: new byte[8], 
                    maskadr: 0x00,
                    maskLen: 0x00, 
                    maskFlag: 0x00, 
                    EPClength: epcLength, 
                    errorcode: ref errorCode, 
                    frmHandle: readerHandle), 
                ref errorCode
                );
        }

        /// <summary>
        /// Освободить ресурсы занятые считывателем
        /// </summary>
		public void Dispose()
		{
		    // -1 marks a closed connection, both after a successful Dispose and when no handle was
		    // ever obtained.
		    if( readerHandle == -1 )
		    {
		        return;
		    }

		    Result result = ExecuteHelper.Execute(this, ThrowingExeptionOnError
		        , () => CloseSpecComPort(readerHandle));

			// This check runs even when ThrowingExeptionOnError is false. On failure the handle is
			// kept, so a later Dispose tries the close again.
			if (result.Error)
			{
				throw new InvalidOperationException("Ошибка при освобождении ресурсов считывателя. Info: " + result.ErrorSummary);
			}

			// Reset only after a successful close, which makes repeated Dispose calls return
			// early.
			readerHandle = -1;
		}
        #endregion 

        /// <summary>
        /// Звуковое и световое сопровождение
        /// </summary>
        /// <param name="activeTime">Длина предыдущего управляющего воздействия (от 0 до 255), единица времени -- 10 мс</param>
        /// <param name="silentTime">Время до следующего управляющего воздействия (от 0 до 255), единица времени -- 10 мс</param>
        /// <param name="times">Количество повторений в управляющей последовательности: 0 - бесконечный повтор; N – повторить N раз</param>
        public void BuzzerAndLEDControl(byte activeTime, byte silentTime, byte times)
        {
            // The times are in 10 ms units and a count of 0 repeats endlessly, so a call such as
            // (10, 10, 0) keeps signalling.
            ExecuteHelper.Execute(this, ThrowingExeptionOnError
                                    , () => BuzzerAndLEDControl(ref readerAddress, activeTime, silentTime, times, readerHandle));
        }

        /// <summary>
        /// Постоянный серийный номер, он не меняется при обновлении.
        /// </summary>
        /// <returns>32-значный hex-serial без префиксов</returns>
        public string GetSerialNumber()
        {
            // The port is closed before the SerialNumber calls and reopened at the end with the
            // stored port number and baud. The result of this close is not checked, and an
            // exception thrown in between leaves the port closed.
            ExecuteHelper.Execute(this, ThrowingExeptionOnError
                                    , () => CloseSpecComPort(readerHandle));

            uint passwd = 0x00000000;
            string serial = SerialNumber.GetSN(passwd);

            // When GetSN returns the literal "0001", a new GUID in 32-digit "N" format is written
            // and read back. A mismatch on readback throws.
            if (serial == "0001")
            {
                Guid serialGuid = Guid.NewGuid();

                serial = serialGuid.ToString("N");
                SerialNumber.SetSN( serial, passwd );
                string written = SerialNumber.GetSN( passwd );
                if (serial != written)
                {
                    throw new InvalidOperationException(string.Format( "Ошибка серийного номера: {0} != {1}", serial, written ));
                }
            }

            // The stored serial must parse as a GUID. Its 16 bytes are hashed with MD5 and the
            // result is hex-encoded with the dashes removed, giving 32 uppercase hex characters.
            Guid tmp = Guid.Parse(serial);
            byte[] buffer = tmp.ToByteArray();
            serial = BitConverter.ToString( System.Security.Cryptography.MD5.Create().ComputeHash( buffer ) ).Replace( "-", "" );

            // Reopens the connection closed above. OpenComPort overwrites readerHandle and
            // readerAddress with the new values.
            byte baud = 5;
            ExecuteHelper.TestInitError(ExecuteHelper.Execute(
										this, this.ThrowingExeptionOnError
                                        , () => OpenComPort(comPortNumber, ref readerAddress, baud, ref readerHandle)));

            return serial;
        }

        /// <summary>
        /// Prefixes the hashed serial, so it carries the same side effect of closing and reopening
        /// the port.
        /// </summary>
        public string GetId()
        {
            return "RRU9809USBL-" + GetSerialNumber();
        }

		/// <summary>
		/// The lock state comes straight from the result passed in, so the wrapper keeps none of
		/// its own.
		/// </summary>
		public bool IsMemoryLocked(IResult writeResult)
		{
			return writeResult.IsMemoryLocked;
		}

		/// <summary>
		/// Left empty because IsMemoryLocked keeps no state to clear.
		/// </summary>
		public void IsMemoryLockedReset()
		{
		}

		/// <summary>
		/// GetGPO, GetGPI and SetGPO throw NotSupportedException, so callers of the interface must
		/// not rely on GPIO with this reader.
		/// </summary>
		public bool GetGPO(int id)
		{
			throw new NotSupportedException();
		}

		public bool GetGPI(int id)
		{
			throw new NotSupportedException();
		}

		public void SetGPO(int id, bool value)
		{
			throw new NotSupportedException();
		}
	}
}
