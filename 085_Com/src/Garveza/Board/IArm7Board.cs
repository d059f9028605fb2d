using System;
using Android.Runtime;

namespace Com.Garveza.Board
{
    // The Java interface com.garveza.board.Arm7Board, bound with the members its invoker calls.
    [Register("com/garveza/board/Arm7Board", "", "Com.Garveza.Board.IArm7BoardInvoker")]
    public interface IArm7Board : IJavaObject
    {
        string[] GetIP_arm7b();
        GPioPin[] GpioGet_arm7b();
        bool GpioSet_arm7b(GPioPin[] p0);
        void ResetModule_arm7b();
        void SetIP_arm7b(string p0, string p1, string p2);
    }
}
