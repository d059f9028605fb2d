/*
 * Runs one inventory on an RRU9809USBL reader and then disposes it.
 */
namespace MelleVia.JalsaRia
{
    class Program
    {
        static void Main(string[] args)
        {
            using (var wrapper = new RRU9809USBLWrapper())
            {
                wrapper.Inventory_G2();   
            }
        }
    }
}
