using MelleVia;
using MelleVia.LLRP;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
namespace Alnotor.Compact.Hardware.RFIDTools
{
    /// <summary>
    /// Базовый класс состояния операций чтения, записи и поиска RFID
    /// </summary>
    public abstract class RfidData
    {
        private CancellationTokenSource CancellationTokenSource { get; set; } = new CancellationTokenSource();

        /// <summary>
        /// Список уже отсканированных тегов. Может содержать неактуальную информацию в случае, если операция не завершена или завершена с ошибкой.
        /// </summary>
        public HashSet<string> ScannedTags { get; } = new HashSet<string>();
        /// <summary>
        /// Банк памяти, с которым работает текущая операция.
        /// </summary>
        public RfidBankId InnerTargetBank { get; set; } = RfidBankId.Undefined;

        /// <summary>
        /// Обертка для текущей команды
        /// </summary>
        /// <returns>Объект команды LLRP для передачи считывающему устройству</returns>
        public Command LLRPCommand
        {
            get
            {
                if (_llrpCommand != null) return _llrpCommand;

                // With CurrentAction None, nothing is cached and null is returned, so callers must
                // set the action and its command first.
                switch (CurrentAction)
                {
                    case RfidState.Read:
                        // The built command is cached in _llrpCommand until Reset runs, so later
                        // changes to ReadCommand, WriteCommand or CurrentAction do not rebuild it;
                        // DataBind is called once, just before the first wrap.
                        return _llrpCommand = new Func<Command>(
                            () => { ReadCommand.DataBind(); return new Command(ReadCommand); }
                        ).Invoke();
                    case RfidState.Write:
                        return _llrpCommand = new Func<Command>(
                            () => { WriteCommand.DataBind(); return new Command(WriteCommand); }
                        ).Invoke();
                    case RfidState.Search:
                        // Search wraps ReadCommand the same way Read does; only CurrentAction
                        // tells them apart.
                        return _llrpCommand = new Func<Command>(
                            () => { ReadCommand.DataBind(); return new Command(ReadCommand); }
                        ).Invoke();
                }
                return null;
            }
        }

        /// <summary>
        /// Объект, который предоставляет функции чтения/записи из RFID метки.
        /// </summary>
        public IRfidToolsInterface Reader { get; }
        /// <summary>
        /// Токен для отмены заданий
        /// </summary>
        public CancellationToken CancellationToken
        {
            get
            {
                // Once _token holds a value, the same token is returned every time, even after the
                // source behind it has been replaced.
                if (_token != null) return _token ?? throw new InvalidOperationException();

                // The token is taken once from the current source and kept, so a new source made
                // later does not reach it until _token is cleared as well.
                return (CancellationToken)(_token = CancellationTokenSource.Token);
            }
        }
        /// <summary>
        /// Последняя сформированная команда записи
        /// </summary>
        public RfidWriteCommand WriteCommand { get; set; }
        /// <summary>
        /// Последняя сформированная команда чтения
        /// </summary>
        public RfidReadCommand ReadCommand { get; set; }
        /// <summary>
        /// Текущее действие с RFID
        /// </summary>
        public RfidState CurrentAction { get; set; }

        /// <summary>
        /// Текущая процедура поиска
        /// </summary>
        public SearchOptions SearchOption { get; set; }

        /// <summary>
        /// Смещение чтения относительно банка памяти указанного <see cref="Command.Reads"/>.
        /// </summary>
        public Helpers.RfidDataLength Offset { get; protected set; }
        /// <summary>
        /// Количество считваемых бит в банке памяти указанного <see cref="Command.Reads"/>.
        /// </summary>
        public Helpers.RfidDataLength Count { get; protected set; }

        /// <summary>
        /// Пароль доступа
        /// </summary>
        public Helpers.RfidData AccessPassword { get; protected set; }

        public enum RfidState
        {
            None,
            Read,
            Write,
            Search
        }

        public enum SearchOptions
        {
            All,
            Filtered
        }

        private Command _llrpCommand;
        private CancellationToken? _token;

        protected RfidData(IRfidToolsInterface reader)
        {
            Reader = reader;
        }

        /// <summary>
        /// Проверяет, был ли прочитан данный тег ранее.
        /// </summary>
        /// <param name="tagId">Идентификаторы тегов.</param>
        /// <param name="allowRepeating">Разрешено ли повторное использование тегов (повторы допустимы, если метод вернёт true).</param>
        /// <returns>true: тег можно использовать повторно, false: тег был прочитан ранее, но ему запрещено повторное использование.</returns>
        public virtual bool ShouldScanTag(string tagId, bool allowRepeating)
        {
            // With repeats allowed the tag is not recorded, so a later call without repeats can
            // still accept it once.
            if (allowRepeating) return true;

            if (ScannedTags.Contains(tagId)) return false;

            // The tag is recorded on its first accepted scan, so only the first call returns true
            // for a given id until Reset clears the set.
            ScannedTags.Add(tagId);
            return true;
        }

        /// <summary>
        /// Асинхронная обработка события нажатия на триггер сканирования
        /// </summary>
        /// <param name="pressed">Состояние триггера</param>
        public virtual void ProcessTrigger(bool pressed)
        {
            // The work runs on a pool thread, so the press and the release can reach the reader
            // out of order if they come quickly.
            ThreadPool.QueueUserWorkItem(
                  _ =>
                  {
                      if (CurrentAction == RfidState.Read)
                      {
                          if (pressed) Reader.StartReading();
                          else Reader.StopReading();
                          return;
                      }

                      // Triggers are ignored when the action is None or Search.
                      if (CurrentAction != RfidState.Write) return;

                      // Releasing the trigger cancels only while the reader reports Writing, so a
                      // release after the write has ended does nothing.
                      if (pressed) Reader.StartWriting();
                      else if (Reader.State == RfidReaderState.Writing)
                          Reader.CancelWriting();
                  }
              );
        }

        /// <summary>
        /// Асинхронное выполнение задачи записи данных
        /// </summary>
        /// <param name="command">Параметры записи</param>
        /// <param name="immediately">Выполнить сразу же или подождать нажатия на триггер сканирования</param>
        public virtual void ProcessWrite(RfidWriteCommand command, bool immediately)
        {
            ThreadPool.QueueUserWorkItem(
                    _ =>
                    {
                        RfidReader.LoadBannedTags();
                        CurrentAction = RfidState.Write;
                        WriteCommand = command;
                        AccessPassword = BitConverter.GetBytes(command.AccessPassword);

                        // Without immediately the job stays armed as Write and waits for a trigger
                        // press; with it, the state is reset right after StartWriting returns.
                        if (!immediately) return;
                        Reader.StartWriting();
                        CurrentAction = RfidState.None;
                        Reader.InternalState = RfidReaderState.None;
                    }
                );
        }

        /// <summary>
        /// Асинхронное выполнение задачи чтения данных
        /// </summary>
        /// <param name="command">Параметры чтения</param>
        /// <param name="async">Ждать завершения или нет.</param>
        public virtual void ProcessRead(RfidReadCommand command, bool async = true)
        {
            void execute(object _)
            {
                RfidReader.LoadBannedTags();
                ReadCommand = command;
                CurrentAction = RfidState.Read;
                AccessPassword = BitConverter.GetBytes(command.AccessPassword);

                // Only the last read entry and the last prefilter are used; a prefilter overrides
                // the bank taken from the read entry.
                if (LLRPCommand.Reads.Count > 0)
                {
                    var lastRead = LLRPCommand.Reads.Last();
                    InnerTargetBank = lastRead.BankId;
                    // The command gives sizes in 16-bit words and Offset and Count hold bits, e.g.
                    // an offset of 2 words becomes 32 bits.
                    Offset = lastRead.OffsetInWords * 16;
                    Count = lastRead.LengthInWords * 16;
                }
                if (LLRPCommand.Prefilters.Count > 0)
                {
                    // SearchOption is switched to Filtered here but never back to All except by
                    // Reset.
                    SearchOption = SearchOptions.Filtered;
                    InnerTargetBank = LLRPCommand.Prefilters.Last().BankId;
                }
            }

            // With async false the setup runs on the caller's thread and is done when this method
            // returns.
            if (async)
                ThreadPool.QueueUserWorkItem(execute);
            else execute(null);
        }

        public virtual void ProcessSearch(RfidReadCommand command, bool async = true)
        {
            void execute(object _)
            {
                RfidReader.LoadBannedTags();
                ReadCommand = command;
                CurrentAction = RfidState.Search;
                AccessPassword = BitConverter.GetBytes(command.AccessPassword);

                if (LLRPCommand.Reads.Count > 0)
                {
                    var lastRead = LLRPCommand.Reads.Last();
                    InnerTargetBank = lastRead.BankId;
                    Offset = lastRead.OffsetInWords * 16;
                    Count = lastRead.LengthInWords * 16;
                }
                if (LLRPCommand.Prefilters.Count > 0)
                {
                    SearchOption = SearchOptions.Filtered;
                    InnerTargetBank = LLRPCommand.Prefilters.Last().BankId;
                }
            }

            if (async)
                ThreadPool.QueueUserWorkItem(execute);
            else execute(null);
        }

        /// <summary>
        /// Сбросить все настройки и параметры операции в стартовое состояние.
        /// </summary>
        public virtual void Reset()
        {
            WriteCommand = null;
            ReadCommand = null;
            // The cached command and token are cleared with the rest, so the next job builds its
            // own command and gets a fresh token.
            CancellationTokenSource = new CancellationTokenSource();
            CurrentAction = RfidState.None;
            SearchOption = SearchOptions.All;
            Offset = 0;
            Count = 0;
            ScannedTags.Clear();
            AccessPassword = default;
            _llrpCommand = null;
            _token = null;
        }

        public void ResetCancelToken()
        {
            // _token is cleared together with the new source so the next read of CancellationToken
            // picks up a token that is not yet cancelled.
            _token = null;
            CancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Отмена выполнения команды.
        /// </summary>
        public void Cancel()
        {
            // Only jobs holding a token from this source see the cancel; after ResetCancelToken, a
            // token captured earlier is not cancelled by this call.
            CancellationTokenSource.Cancel();
        }

        public void PrepareCancelToken()
        {
            // Reading the property is enough to capture the token from the current source, so jobs
            // started afterwards share one token.
            _ = CancellationToken;
        }
    }
}
