/*
 * Command returning a random float between the results of its first two children, read as minimum
 * and maximum; a missing child counts as 0.
 */
using System;

namespace Alnotor.Warehouse.Compact.Testing.Commands
{
	public class Random : BaseCommand
	{
        private static readonly System.Random Randomc = new System.Random();

        public float GetRandomNumber(double minimum, double maximum)
        {
            // NextDouble lies in [0,1), so with a minimum of 10 and a maximum of 20, a draw of 0.5
            // gives 15.
            return (float)(Randomc.NextDouble() * (maximum - minimum) + minimum);
        }

        public override object DoWork()
        {
            // The casts unbox, so a child must return a boxed float, as Float or Random do.
            var min = Childs.Length < 1 || Childs[0] == null ? 0f : (float)Childs[0].DoWork();
            var max = Childs.Length < 2 || Childs[1] == null ? 0f : (float)Childs[1].DoWork();
            return GetRandomNumber(min, max);
        }
	}
}
