/*
 * Stores, in printer dots, how far a label is moved before a tag read, so the same distance can
 * later be sent negated to move it back. DetermineRWMovement fills it from the DPI and the label
 * type, NeedRWMovement reports whether a move is due, and Reset clears it once the label has been
 * returned.
 */
namespace MelleVia.Printing
{
    public class SatoMovementCtrl
    {
        public int? RW_MovementDots { get; private set; }
        public int? RW_MovementDots_Negate
        {
            get
            {
                if (IsValue())
                    return RW_MovementDots * -1;
                
                return null;
            }
        }

        public void DetermineRWMovement(int dpi, LabelType labelType)
        {
            if (NeedDetermineRWMovement(labelType))
            {
                // ResolutionHelper converts the millimetre offset at the given DPI into dots.
                RW_MovementDots = ResolutionHelper.GetSpanDotsAtMM(dpi, labelType.RWMovement_mm);
            }
        }

        public bool NeedDetermineRWMovement(LabelType labelType)
        {
            if (labelType == null)
                return false;

            // A null label type or a zero offset in it leaves the stored value untouched.
            if (labelType.RWMovement_mm == 0)
                return false;

            if (RW_MovementDots == null || RW_MovementDots == null)
                return true;

            return labelType.RWMovement_mm != RW_MovementDots.Value;
        }

        public bool NeedRWMovement()
        {
            if (IsValue())
            {
                // A stored value of zero counts as no movement.
                return (RW_MovementDots.Value != 0);
            }
            return false;
        }

        private bool IsValue()
        {
            if (RW_MovementDots == null)
                return false;

            return RW_MovementDots != null;
        }

        public void Reset()
        {
            RW_MovementDots = null;
        }
    }
}
