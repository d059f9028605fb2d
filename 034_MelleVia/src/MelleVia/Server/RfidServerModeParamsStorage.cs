using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Alnotor.DataCollection.Xml;

namespace MelleVia.Server
{
    /// <summary>
    /// Класс хранения в памяти сервера доступных режимов работы и их параметров (Singleton)
    /// </summary>
    public class RfidServerModeParamsStorage
    {
        /// <summary>
        /// Kept outside _params, so the idle mode is always offered for selection without being one
        /// of the stored modes.
        /// </summary>
        private static RfidServerDisabledModeParams _disabled = new RfidServerDisabledModeParams();
        private static RfidServerModeParamsStorage _instance = null;
        private List<RfidServerBaseModeParams> _params = new List<RfidServerBaseModeParams>();

        /// <summary>
        /// Возвращает путь к файлу хранения параметров
        /// </summary>
        private static string GetModeParamsStoragePath()
        {
            return Path.Combine(RfidServerObjectSerializer.CommonPath, "RfidServerModeParamsStorage.xml");
        }

        /// <summary>
        /// Singleton реализация
        /// </summary>
        public static RfidServerModeParamsStorage Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Created on first access with an empty list; it stays empty until ReadLocal
                    // or LoadFromService fills it.
                    _instance = new RfidServerModeParamsStorage();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Чтение параметров режимов работы сервера (локально)
        /// </summary>
        public void ReadLocal()
        {
            // Cleared first, so a missing file falls through to the defaults below.
            _params.Clear();
            if (File.Exists(GetModeParamsStoragePath()))
            {
                RfidServerModeParamsStorage fromFile = (RfidServerModeParamsStorage)RfidServerObjectSerializer.DeserializeFile(GetModeParamsStoragePath());
                // Only the list is taken from the file; the loaded storage object is dropped and
                // this singleton stays the instance.
                _params = fromFile._params;
            }
            // An empty list here (no file, or a file with no modes) is refilled with the reading
            // and anti-theft defaults.
            if (_params.Count <= 0)
            {
                AddDefaultLocalModes();
            }
            // Saved on every read, so the defaults are written to the file on first run.
            SaveLocal();
        }

        /// <summary>
        /// Возвращает список доступных параметров запуска режимов
        /// </summary>
        public List<RfidServerBaseModeParams> Params
        {
            get
            {                
                // Returns the live list, not a copy, so callers' changes reach what SaveLocal
                // writes.
                return _params;
            }
        }

        /// <summary>
        /// Возвращает список доступных параметров запуска режимов для выбора при настройки UI
        /// </summary>
        [XmlSerializable(XmlSerializationType.IncludeOnly)]
        public List<RfidServerBaseModeParams> ParamsToSelect
        {
            get
            {
                // A new list on each call, with the idle mode first and then the stored modes;
                // adding to it does not change Params.
                List<RfidServerBaseModeParams> result = new List<RfidServerBaseModeParams> { _disabled }; //всегда доступен "disabled"

                result.AddRange(Params);

                return result;
            }
        }

        /// <summary>
        /// Добавляет стандартно доступные режимы работы сервера
        /// </summary>
        private void AddDefaultLocalModes()
        {
            // Access control is not among the defaults; it only comes from the file or the
            // service.
            _params.Add(new RfidServerReadingModeParams());
            _params.Add(new RfidServerAntiTheftModeParams());
        }

        /// <summary>
        /// Сохраняет параметры режимов (локально)
        /// </summary>
        public void SaveLocal()
        {
            RfidServerObjectSerializer.SerializeToFile(this, GetModeParamsStoragePath());
        }

        /// <summary>
        /// Загружает параметры режимов (из сервиса)
        /// </summary>
        public void LoadFromService(string serviceXml)
        {
            RfidServerModeParamsStorage fromService = (RfidServerModeParamsStorage)RfidServerObjectSerializer.DeserializeObject(serviceXml);
            // Replaces the list in memory only; nothing is written until SaveLocal. Unlike
            // ReadLocal, an empty list gets no defaults.
            _params = fromService._params;
        }
    }
}
