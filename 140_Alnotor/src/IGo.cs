/*
 * Declares the platform services the application calls for sound and vibration, logging, wait
 * messages, device-scoped and user-scoped string encryption, speech, barcode parsing, sharing and
 * copying, unique ids, thread sleep, sending the error log, phone number normalization, opening
 * links and email. Only signatures are declared, so behaviour, including how each overload pair
 * relates, lies with the implementing class; both SendEmail overloads report a bool.
 */
using System;
using Alnotor.Barcoding;

namespace Alnotor
{
    public interface IGo
    {
        void PlayError();
        void Play(string audio, bool vibrate);
        void Play(string audio);

        void WriteLog(string text, string logTypeStr);
        void WriteInformation(string text);
        void WriteWarning(string text);
        void WriteError(string text);

        void ShowWaitMessage(string text);
        void ShowWaitMessage(string text, bool canCancel);
        void HideWaitMessage();

        String EncryptForDevice(String value);
        String DecryptForDevice(String value);

        String EncryptForUser(String value);
        String DecryptForUser(String value);

        void Speak(string text);
        void SpeakRubles(Decimal rubles);

        BarcodeData GetBarcodeData(string barcode);
        BarcodeData GetBarcodeData(string barcode, string barcodeType);

        void Share(string path);

        void Copy(string data);

        string CreateUid();

        //Остановить текущий поток на заданное время
        void Sleep(int ms);

        void SendErrorsLog();

        //Преобразование телефонного номера в нормализованный формат
        string NormalizePhoneNumber(string phoneNumber);

        void OpenUrl(string url);

        bool SendEmail(string email, string subject, string text);

        bool SendEmail(string email, string subject, string text, bool attachErrors);
    }
}
