/*
 * Holds one position of a Mask, plus the switch that its ForEachNode walks obey. A MaskNode links
 * to its neighbours and keeps its literal Character, the Regex an input character must match ("."
 * unless set), the typed DisplayedCharacter, and an OverrideCharacter shown while it is empty.
 * IsTemporary marks nodes appended past the mask's end. LoopControl lets a callback stop the walk
 * after the current node, and ProcessBreak reads the request and clears it.
 */
namespace Alnotor.CompactForms.MaskedEditText {
    public sealed class MaskNode {
        private MaskNode _previousNode;
        private MaskNode _nextNode;
        private string _regex = ".";
        private char _character;
        private char? _displayedCharacter;
        private char? _overrideCharacter;
        private bool _isHardcoded;
        private bool _isTemporary;

        internal MaskNode PreviousNode {
            get { return _previousNode; }
            set { _previousNode = value; }
        }

        internal MaskNode NextNode {
            get { return _nextNode; }
            set { _nextNode = value; }
        }

        internal string Regex {
            get { return _regex; }
            set { _regex = value; }
        }

        internal char Character {
            get { return _character; }
            set { _character = value; }
        }

        internal char? DisplayedCharacter {
            get { return _displayedCharacter; }
            set { _displayedCharacter = value; }
        }

        internal char? OverrideCharacter {
            get { return _overrideCharacter; }
            set { _overrideCharacter = value; }
        }

        internal bool IsHardcoded {
            get { return _isHardcoded; }
            set { _isHardcoded = value; }
        }

        internal bool IsTemporary {
            get { return _isTemporary; }
            set { _isTemporary = value; }
        }
    }

    public sealed class LoopControl {
        private bool _willBreak;

        internal void Break() {
            _willBreak = true;
        }

        internal bool ProcessBreak() {
            var result = _willBreak;
            _willBreak = false;
            return result;
        }
    }
}
