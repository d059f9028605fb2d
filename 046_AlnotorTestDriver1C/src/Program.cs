/*
 * A console driver that checks two 1C add-in COM servers, one native and one .NET. Test resolves
 * the ProgID to a type, prints the server path found by COM, creates an instance and asks it for
 * its method count. The count is read through ILanguageExtender when the object implements it, or
 * otherwise by late-bound dynamic dispatch. A non-negative count marks the test as passed. Errors
 * are printed in red by WriteLine helpers that restore the previous console color.
 */
using System;
using _1C;

namespace Alnotor.TestDriver1C
{
    class Program
    {
        static void Main(string[] args)
        {
            // In-process COM servers load only into a process of matching bitness, so the bitness
            // is printed to make load failures easier to read.
            Console.WriteLine("App start in {0} bit process", Environment.Is64BitProcess  ? "64" : "32");
            Console.WriteLine();

            Test("AddIn.Alnotor.TO_RFID", "Native COM");            
            Test("AddIn.Alnotor.RfidDriver_Impl", ".NET COM");

            Console.WriteLine("Завершено");
            // This waits for Enter so the results stay visible.
            Console.ReadLine();
        }

        public static void Test(string progId, string name)
        {
            Console.WriteLine("Test [{0}] with ProgId=[{1}] started...", name, progId);

            bool passed = false;

            try
            {
                Type comType = Type.GetTypeFromProgID(progId);
                if (comType == null)
                {
                    WriteLine("Тип с ProgId={0} не найден", ConsoleColor.Red, progId);
                    Console.WriteLine();
                    return;
                }

                try
                {
                    // The path lookup has its own try block, so a failure here is reported but
                    // still lets the instance creation go ahead.
                    string path = COM.GetDLLPathFromProgID(progId);
                    WriteLine("Путь до [{0}]: {1}", ConsoleColor.Yellow, name, path);
                }
                catch (Exception path)
                {
                    WriteLine("Ошибка при поиске пути до [{0}].", ConsoleColor.Red, name);
                    WriteLine(path, ConsoleColor.Red);
                }

                Object comObject = Activator.CreateInstance(comType);

                // вызываем метод GetNMethods,
                // нам вернут количество доступных методов в драйвере
                int c = -1;

                if ((comObject as ILanguageExtender) != null)
                    (comObject as ILanguageExtender).GetNMethods(ref c);
                else
                    (comObject as dynamic).GetNMethods(ref c);

                passed = c >= 0;
            }
            catch (Exception ex)
            {
                WriteLine("Ошибка при создании [{0}].", ConsoleColor.Red, name);
                WriteLine(ex, ConsoleColor.Red);
            }

            // Only success gets a banner; failures show up only as the red error output above.
            if (passed)
            {
                WriteLine("***************** Проверка [{0}] прошла успешно *****************", ConsoleColor.Green, name);
            }

            Console.WriteLine();
        }

        /// <summary>
        /// The previous color is restored in finally, so an exception while writing cannot leave
        /// the console recolored.
        /// </summary>
        static void WriteLine(object message, ConsoleColor red)
        {
            var color = Console.ForegroundColor;

            try
            {
                Console.ForegroundColor = red;
                Console.WriteLine(message);
            }
            finally
            {
                Console.ForegroundColor = color;
            }
        }

        static void WriteLine(string message, ConsoleColor red, params object[] parameters)
        {
            var color = Console.ForegroundColor;

            try
            {
                Console.ForegroundColor = red;
                Console.WriteLine(message, parameters);
            }
            finally
            {
                Console.ForegroundColor = color;
            }
        }
    }
}
