using System;
using System.Runtime.InteropServices;

namespace _1C
{
    /// <summary>
    /// Method order fixes the vtable layout for this IID. Keep it as declared.
    /// </summary>
    [Guid("ab634004-f13d-11d0-a459-004095e1daea"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAsyncEvent
	{
		// Инициализация буферов и запуск потока оповещения
		void SetEventBufferDepth(int lDepth);

		void GetEventBufferDepth(ref int plDepth);

		// Добавление события в очередь
		void ExternalEvent(string bstrSource, string bstrMessage, string bstrData);

		// Очистка очереди
		void CleanBuffer();
	}
}
