/*
 * Holds a static Blocked flag with a plain getter and setter. The handling methods have empty
 * bodies, so calling them changes nothing.
 */
namespace Alnotor.Warehouse
{
	public class WakeupManagement
	{
        static bool blocked = false;
        static bool fullFinish = false;

		static WakeupManagement()
		{
		}

        public static bool Blocked
        {
            get { return blocked; }
            set { blocked = value; }
        }

		public static void BeginHandling()
		{
			
		}

		private static void HandlerNotify()
		{
			
		}

		public static void StopHandling()
		{
            
		}
	}
}
