using System.Globalization;

namespace MelleVia.Printing.PPLE.Commands
{
    // The PPLE commands that PPLEParser recognises and the Postek drivers send, in no part: written from their callers.
    // Each is named by its mnemonic; the parser creates it with (name, source line). The numbers of the HQ and RR
    // enums are chosen (no part gives them): they are sent as they are, like the enums of RF, RI and RZ.
    public class GM : PPLECommand
    {
        public GM() { Name = "GM"; }
        public GM(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class EI : PPLECommand
    {
        public EI() { Name = "EI"; }
        public EI(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class EK : PPLECommand
    {
        public EK() { Name = "EK"; }
        public EK(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class ES : PPLECommand
    {
        public ES() { Name = "ES"; }
        public ES(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class FE : PPLECommand
    {
        public FE() { Name = "FE"; }
        public FE(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class FI : PPLECommand
    {
        public FI() { Name = "FI"; }
        public FI(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class FK : PPLECommand
    {
        public FK() { Name = "FK"; }
        public FK(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class FR : PPLECommand
    {
        public FR() { Name = "FR"; }
        public FR(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class FS : PPLECommand
    {
        public FS() { Name = "FS"; }
        public FS(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class GG : PPLECommand
    {
        public GG() { Name = "GG"; }
        public GG(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class GI : PPLECommand
    {
        public GI() { Name = "GI"; }
        public GI(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class GW : PPLECommand
    {
        public GW() { Name = "GW"; }
        public GW(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class JB : PPLECommand
    {
        public JB() { Name = "JB"; }
        public JB(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class JF : PPLECommand
    {
        public JF() { Name = "JF"; }
        public JF(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class LE : PPLECommand
    {
        public LE() { Name = "LE"; }
        public LE(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class LO : PPLECommand
    {
        public LO() { Name = "LO"; }
        public LO(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class LW : PPLECommand
    {
        public LW() { Name = "LW"; }
        public LW(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class WA : PPLECommand
    {
        public WA() { Name = "WA"; }
        public WA(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class TD : PPLECommand
    {
        public TD() { Name = "TD"; }
        public TD(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class TS : PPLECommand
    {
        public TS() { Name = "TS"; }
        public TS(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class TT : PPLECommand
    {
        public TT() { Name = "TT"; }
        public TT(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class UN : PPLECommand
    {
        public UN() { Name = "UN"; }
        public UN(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class US : PPLECommand
    {
        public US() { Name = "US"; }
        public US(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class ZS : PPLECommand
    {
        public ZS() { Name = "ZS"; }
        public ZS(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class ZN : PPLECommand
    {
        public ZN() { Name = "ZN"; }
        public ZN(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class Z : PPLECommand
    {
        public Z() { Name = "Z"; }
        public Z(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class N : PPLECommand
    {
        public N() { Name = "N"; }
        public N(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class Q : PPLECommand
    {
        public Q() { Name = "Q"; }
        public Q(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class T : PPLECommand
    {
        public T() { Name = "T"; }
        public T(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class I : PPLECommand
    {
        public I() { Name = "I"; }
        public I(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class V : PPLECommand
    {
        public V() { Name = "V"; }
        public V(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class X : PPLECommand
    {
        public X() { Name = "X"; }
        public X(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class S : PPLECommand
    {
        public S() { Name = "S"; }
        public S(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class O : PPLECommand
    {
        public O() { Name = "O"; }
        public O(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class b : PPLECommand
    {
        public b() { Name = "b"; }
        public b(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class C : PPLECommand
    {
        public C() { Name = "C"; }
        public C(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }
    public class U : PPLECommand
    {
        public U() { Name = "U"; }
        public U(string name, string sourceString) { Name = name; SourceString = sourceString; }
    }

    /// <summary>W: печать этикетки, число копий.</summary>
    public class W : PPLECommand
    {
        public W() { Name = "W"; }
        public W(string name, string sourceString) { Name = name; SourceString = sourceString; }
        public W(int copies) : this() { StringParameters.Add(copies.ToString()); }
    }

    /// <summary>R: начало отсчета этикетки (левый и верхний отступы, точки).</summary>
    public class R : PPLECommand
    {
        public R() { Name = "R"; }
        public R(string name, string sourceString) { Name = name; SourceString = sourceString; }
        public R(float left, float top) : this()
        {
            StringParameters.Add(left.ToString(CultureInfo.InvariantCulture));
            StringParameters.Add(top.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>HQ: запрос сведений о принтере (ответ "модель,прошивка,...,разрешение,MAC") в порт обратной связи.</summary>
    public class HQ : PPLECommand
    {
        public enum CONTENT_FOR_FEEDBACK
        {
            PrinterModel = 0,
            PrintingResolution = 1,
            MacAddress = 2
        }

        public HQ() { Name = "HQ"; }
        public HQ(string name, string sourceString) { Name = name; SourceString = sourceString; }
        public HQ(FEEDBACK_PORT feedbackPort, CONTENT_FOR_FEEDBACK content) : this()
        {
            StringParameters.AddRange(new[] { ((int)feedbackPort).ToString(), ((int)content).ToString() });
        }
    }

    /// <summary>RR: чтение банка RFID-метки с ответом в порт обратной связи.</summary>
    public class RR : PPLECommand
    {
        public enum RFID_DATA_BLOCKS
        {
            RESERVED = 0,
            EPC = 1,
            TID = 2,
            USER = 3
        }

        public enum DO_AFTER_LABEL_READING
        {
            ReadOnly = 0
        }

        public RR() { Name = "RR"; }
        public RR(string name, string sourceString) { Name = name; SourceString = sourceString; }
        public RR(RFID_DATA_BLOCKS block, FEEDBACK_PORT feedbackPort, int power, DO_AFTER_LABEL_READING doAfter) : this()
        {
            StringParameters.AddRange(new[] { ((int)block).ToString(), ((int)feedbackPort).ToString(), power.ToString(), ((int)doAfter).ToString() });
        }
    }
}
