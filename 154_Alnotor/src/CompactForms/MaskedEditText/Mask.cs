/*
 * Models an input mask as a doubly linked chain of MaskNode objects, one per mask character, and
 * edits the text held in those nodes. The constructor makes each character either an editable slot
 * with a one-character regex or a literal. Insert and Remove change DisplayedCharacter through
 * InternalInsert and InternalRemove. Outside ReplaceMode (Insert) or StaticMode (Remove), they
 * clear and re-insert every typed character, so text shifts across literals. ToString, GetRaw,
 * Count and DecorateString read the chain. GetValidSelection, FixSelection and GetMaxFilledLength
 * turn caret positions, which count literals as positions, into slots a user can type in.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Alnotor.CompactForms.MaskedEditText {
    public sealed class Mask {
        /// <summary>
        /// Character displayed in place of unfilled mask positions.
        /// </summary>
        /// <remarks>
        /// Default value is '_'
        /// </remarks>
        public char MaskEmptyChar {
            get { return _maskEmptyChar; }
            set { _maskEmptyChar = value; }
        }

        public KeyboardType KeyboardType {
            get { return _keyboardType; }
        }

        /// <summary>
        /// The mask text exactly as passed in, with escaping backslashes kept.
        /// </summary>
        public string MaskString { get; private set; }

        private char _maskEmptyChar = '_';

        private KeyboardType _keyboardType;

        /// <summary>
        /// First node of the chain. The constructor sets it even for an empty mask string.
        /// </summary>
        private readonly MaskNode _head;
        private readonly Options.MaskOptions _maskOptions;

        /// <summary>
        /// Maps a mask character to the input it accepts: '#' and '0' take one digit, and '_' takes
        /// one letter or digit. Any other character becomes a literal with a null regex.
        /// </summary>
        internal NodeType CharInfo(char @char) {
            switch (@char) {
                case '#':
                case '0':
                    return new NodeType(@"\d", KeyboardType.Numeric);
                case '_':
                    return new NodeType(@"[\p{L}\d]", KeyboardType.Alphanumeric);
                default:
                    return new NodeType(null, KeyboardType.None);
            }
        }

        /// <summary>
        /// Builds one node per mask character except escaping backslashes, which stay in MaskString
        /// but get no node. A node is a literal when CharInfo gives no regex or the character was
        /// escaped. For example, the mask text \#0 yields a literal '#' followed by a digit slot.
        /// </summary>
        public Mask(string maskString, params Options.MaskOptions[] options) {
            MaskNode prev = null;
            bool catchesShield = false;
            var originString = new List<char>(maskString.Length);
            foreach (char @char in maskString) {
                originString.Add(@char);
                if (@char.Equals('\\')) {
                    catchesShield = true;
                    continue;
                }
                var info = new NodeType(null, KeyboardType.None);
                if (!catchesShield) {
                    info = CharInfo(@char);
                } else {
                    catchesShield = false;
                }
                var newMaskNode = new MaskNode {
                    Character = @char,
                    PreviousNode = prev,
                    Regex = info.RegEx,
                    IsHardcoded = string.IsNullOrEmpty(info.RegEx)
                };
                // Keeps the keyboard type with the highest enum value among all characters.
                // Literals contribute KeyboardType.None.
                if (info.Type > KeyboardType) _keyboardType = info.Type;
                if (_head == null) _head = newMaskNode;
                if (prev != null) prev.NextNode = newMaskNode;
                prev = newMaskNode;
            }
            // An empty mask string still gets one editable node whose regex is the MaskNode
            // default ".".
            if (_head == null) _head = new MaskNode();
            if (options.Length > 0) {
                foreach (Options.MaskOptions option in options) {
                    _maskOptions |= option;
                }
                
            } else {
                _maskOptions = Options.MaskOptions.None;
            }
            MaskString = new string(originString.ToArray());
        }

        /// <summary>
        /// Validate input string
        /// </summary>
        /// <param name="testString">String to compare with mask</param>
        /// <param name="mode">Length comparison mode between <paramref name="testString"/> and the mask</param>
        /// <param name="hasMask">Enforce to comply to full mask format</param>
        /// <param name="allowEmpty">Accepts characters if they are empty characters</param>
        /// <returns>True if format check succesfull</returns>
        public bool ValidateString(string testString, Options.Validation mode, bool hasMask, bool allowEmpty) {
            if (_head == null) {
                if (mode == Options.Validation.MatchLength) return false;
                if (mode == Options.Validation.SmallerOrEqualLength || mode == Options.Validation.BiggerOrEqualLength || mode == Options.Validation.FreeLength) return true;
            }
            var result = true;
            if (testString.Length > 0) {
                // One queue is shared by all nodes, so each node is compared against the next
                // character of testString.
                var list = new Queue<char>(testString);
                ForEachNode((n, c) => {
                    if (list.Count == 0) {
                        c.Break();
                        return;
                    }
                    var character = list.Peek();
                    // A literal consumes a character only when hasMask is true, and then the
                    // character must equal the literal. With hasMask false, literals are skipped
                    // without consuming input. For example, mask ##-## accepts 1234 with hasMask
                    // false but rejects it with hasMask true, because '3' meets the '-' node.
                    if (n.IsHardcoded) {
                        if (hasMask && list.Dequeue() != n.Character) {
                            c.Break();
                            result = false;
                        }
                        return;
                    }
                    list.Dequeue();
                    // A character that fails the slot's regex fails the whole string, unless
                    // allowEmpty is set and the character is MaskEmptyChar. Input left over after
                    // the last node is judged only by the length rule below.
                    if (n.Regex != null && !Regex.Match(character.ToString(), n.Regex).Success) {
                        if (!(allowEmpty && character.Equals(MaskEmptyChar))) {
                            c.Break();
                            result = false;
                        }
                    }
                }, null);
            }
            if (!result) return false;
            // The length rules compare against Count(false), which includes literal nodes. Any
            // other mode value is rejected.
            if (mode.Equals(Options.Validation.FreeLength)) return true;
            switch (mode) {
                case Options.Validation.SmallerOrEqualLength:
                    if (testString.Length > Count(false)) return false;
                    break;
                case Options.Validation.MatchLength:
                    if (testString.Length != Count(false)) return false;
                    break;
                case Options.Validation.BiggerOrEqualLength:
                    if (testString.Length < Count(false)) return false;
                    break;
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Lays the input over the mask. Literal nodes emit their own character without consuming
        /// input, and editable nodes take the next input character. Once the input runs out,
        /// DecorateEmpty keeps filling slots with MaskEmptyChar, while KeepEmpty stops at once,
        /// even before a literal. For example, with mask ##-## the input 12 gives 12-__ or 12.
        /// Input that fails the free-length check is returned unchanged.
        /// </summary>
        public string DecorateString(string input, Options.DecorateOptions mode) {
            if (!ValidateString(input, Options.Validation.FreeLength, false, false)) return input;
            var result = "";
            var keepEmpty = mode.Equals(Options.DecorateOptions.DecorateEmpty);
            var node = _head;
            if (node == null) return input;
            var idx = 0;
            while (true) {
                var character = MaskEmptyChar;
                if (idx < input.Length) {
                    character = input[idx];
                } else if (!keepEmpty) break;
                if (node.IsHardcoded) {
                    result += node.Character.ToString();
                } else {
                    result += character.ToString();
                    idx++;
                }
                var next = node.NextNode;
                if (next == null) break;
                node = next;
            }
            return result;
        }

        /// <summary>
        /// Concatenates the typed characters of editable nodes, temporary ones included, and skips
        /// literals and empty slots. For example, mask ##-## holding 1, 2 and 3 yields 123.
        /// </summary>
        public string GetRaw() {
            var result = "";
            ForEachNode((node, control) => {
                if (node.IsHardcoded) return;
                if (node.DisplayedCharacter == null) return;
                result += node.DisplayedCharacter.ToString();
            }, null);
            return result;
        }

        /// <summary>
        /// Validates position and returns nearest position to valid character
        /// </summary>
        /// <param name="position">Actual position in string</param>
        /// <param name="opposite">Way through which the navigation occurs. Set as true to look at previous nodes</param>
        /// <param name="minSteps">Minimal skipped symbols to select from</param>
        /// <param name="allowAfterTail">Allows to select after-last value if reached end of mask</param>
        /// <returns>Position of valid character</returns>
        public int GetValidSelection(int position, bool opposite, int minSteps, bool allowAfterTail = false) {
            // Walks to the node at position. A position past the tail is clamped to the last
            // index, or to one past it with allowAfterTail. An editable node there is accepted at
            // once when minSteps is 0. Otherwise the search moves in the chosen direction,
            // spending minSteps, to an editable node. For example, with ##-## position 2 moves
            // forward to 3, or back to 1 when opposite is set. Unless an after-tail case applies,
            // finding no such node keeps the original position. The result is clamped to
            // 0..Count(true).
            var node = _head;
            var fallback = position;
            // Passing boundaries
            for (var i = 0; i < position; i++) {
                if (node.NextNode == null) {
                    position = allowAfterTail ? i + 1 : i;
                    break;
                }
                node = node.NextNode;
            }
            // Continue only on hardcoded nodes
            if (!node.IsHardcoded) {
                if (minSteps == 0) return position;
                minSteps--;
            }
            // Selection validation
            if (opposite && node.PreviousNode != null) {
                // Right-To-Left navigation
                while ((node = node.PreviousNode) != null) {
                    if (position > 0) {
                        position--;
                    }
                    if (!node.IsHardcoded && (minSteps == 0 || node.PreviousNode == null)) {
                        fallback = position;
                        break;
                    }
                    if (minSteps > 0)
                        minSteps--;
                }
            } else if (!opposite && node.NextNode != null) {
                // Left-To-Right navigation
                while ((node = node.NextNode) != null) {
                    position++;
                    if (!node.IsHardcoded && (minSteps == 0 || node.NextNode == null)) {
                        fallback = position;
                        break;
                    }
                    if (minSteps > 0)
                        minSteps--;
                }
                // Reached the tail, might require to select after last symbol
                if (minSteps > 0 & allowAfterTail && node == null) {
                    fallback = position + 1;
                }
            } else if (node != null && node.NextNode == null && allowAfterTail) {
                fallback = position + 1;
            }
            return Math.Max(0, Math.Min(Count(true), fallback));
        }

        /// <summary>
        /// Validates selection if the caret placed in invalid position
        /// </summary>
        /// <param name="pos">Selection</param>
        /// <returns>Nearest before last valid position</returns>
        public int FixSelection(int pos) {
            // A caret on a literal right after an editable slot is left where it is. Any other
            // position moves forward to the next editable slot, or past the tail. For example,
            // with mask (##) position 0 moves to 1, while 3, on the ')', stays 3.
            var node = GetNode(pos, false);
            if (node != null && node.IsHardcoded && node.PreviousNode != null && !node.PreviousNode.IsHardcoded) return pos;
            return GetValidSelection(pos, false, 0, true);
        }

        /// <summary>
        /// Represent mask as a string
        /// </summary>
        /// <param name="showEmptyMask">Show mask even if all characters was empty</param>
        /// <param name="characters">Hint function to display only persisted characters</param>
        /// <returns>Current visual state of mask</returns>
        public string ToString(bool? showEmptyMask, params Options.Characters[] characters) {
            // A null showEmptyMask falls back to the HideMaskIfEmpty option, and the requested
            // categories are merged into one flag set. A hidden mask with nothing typed yields an
            // empty string, not its literals.
            showEmptyMask = showEmptyMask ?? (_maskOptions & Options.MaskOptions.HideMaskIfEmpty) == 0;
            var filters = Options.Characters.None;
            foreach (var character in characters) filters |= character;
            var result = "";
            if (!showEmptyMask.Value && Count(Options.Characters.Filled) == 0) {
                return string.Empty;
            }
            ForEachNode(n => ProcessNode(n, filters, ref result), null);
            return result;
        }

        /// <summary>
        /// Turns the NUL character into null, and ToString on a null char? gives an empty string,
        /// so such a node adds nothing.
        /// </summary>
        private char? GetCharacter(char? @char) {
            return (int?)@char == 0 ? null : @char;
        }

        /// <summary>
        /// Chooses at most one character per node. An empty node is shown only when Empty is
        /// requested; literals are always empty here, because InternalInsert never fills them. It
        /// then shows its override if Overriden is requested, else its literal if Decorators is
        /// requested, else MaskEmptyChar. A filled node is shown when Filled is requested and the
        /// node is not temporary, or when Overflowing is requested and the node is temporary.
        /// </summary>
        private void ProcessNode(MaskNode current, Options.Characters options, ref string @string) {
            char? @char = null;
            // If reaches tail - if options accepts empty, allows to use it
            if (current.DisplayedCharacter == null && options.HasFlag(Options.Characters.Empty)) {
                if (current.OverrideCharacter != null && options.HasFlag(Options.Characters.Overriden)) {
                    @char = current.OverrideCharacter;
                } else if (current.IsHardcoded && options.HasFlag(Options.Characters.Decorators)) {
                    @char = current.Character;
                } else {
                    @char = MaskEmptyChar;
                }
            } else if (current.DisplayedCharacter != null) {
                if (options.HasFlag(Options.Characters.Filled) && !current.IsTemporary || (options.HasFlag(Options.Characters.Overflowing) && current.IsTemporary)) {
                    @char = current.DisplayedCharacter;
                }
            }
            @string += GetCharacter(@char).ToString();
        }

        public string ToString(params Options.Characters[] characters) {
            return ToString(null, characters);
        }

        public override string ToString() {
            return ToString(Options.Characters.All);
        }

        /// <summary>
        /// Insert characters in mask
        /// </summary>
        /// <param name="string">New content</param>
        /// <param name="start">Start position</param>
        /// <param name="shift">Set cursor where to move after operation</param>
        /// <param name="createNewNodes">Create new nodes if string length is bigger than mask length. Uses the Limitless option if null.</param>
        public void Insert(string @string, int start, out int shift, bool? createNewNodes = null) {
            // A null createNewNodes uses the Limitless option, and ReplaceMode writes over the
            // slots from start. Otherwise the typed text is split at start and everything is
            // cleared. The left part plus the new text is inserted from 0, and the right part goes
            // in at the resulting caret, so later characters shift right across literals. For
            // example, ##-## holding 12-3_ with 9 inserted at 1 becomes 19-23, with shift 3.
            createNewNodes = createNewNodes ?? _maskOptions.HasFlag(Options.MaskOptions.Limitless);
            if (_maskOptions.HasFlag(Options.MaskOptions.ReplaceMode)) {
                InternalInsert(@string, start, out shift, createNewNodes.Value);
                return;
            }
            var firstHalf = "";
            var secondHalf = "";
            var idx = 0;
            shift = 0;
            ForEachNode(n => {
                if (idx < start && !n.IsHardcoded && n.DisplayedCharacter != null) {
                    firstHalf += n.DisplayedCharacter.ToString();
                } else if (idx >= start && !n.IsHardcoded && n.DisplayedCharacter != null) {
                    secondHalf += n.DisplayedCharacter.ToString();
                }
                idx++;
            }, null);
            InternalRemove(0, Count(true), out var _);
            InternalInsert(firstHalf + @string, 0, out shift, createNewNodes.Value);
            InternalInsert(secondHalf, shift, out var _, createNewNodes.Value);
        }

        public void Insert(string @string, int start, bool? createNewNodes) {
            Insert(@string, start, out _, createNewNodes);
        }

        /// <summary>
        /// Remove characters in mask
        /// </summary>
        /// <param name="start">Initial position</param>
        /// <param name="count">Total characters to remove</param>
        /// <param name="shift">Set cursor where to move after operation</param>
        public void Remove(int start, int count, out int shift) {
            // Outside StaticMode, the remaining typed characters are read back and re-inserted
            // from 0 with node creation on, so the text after the gap closes up across literals.
            // The caret shift comes from the first removal only.
            InternalRemove(start, count, out shift);
            if (_maskOptions.HasFlag(Options.MaskOptions.StaticMode)) {
                return;
            }
            var str = GetRaw();
            InternalRemove(0, Count(true), out var _);
            InternalInsert(str, 0, out var _, true);
        }

        public void Remove(int start, int count) {
            Remove(start, count, out var _);
        }

        /// <summary>
        /// The total length used by the length checks and caret clamping. It covers literals, empty
        /// slots and filled slots, plus overflow when countTemporary is set.
        /// </summary>
        public int Count(bool countTemporary) {
            var filter = Options.Characters.Decorators | Options.Characters.Filled | Options.Characters.Empty;
            filter |= countTemporary ? Options.Characters.Overflowing : Options.Characters.None;
            return Count(filter);
        }

        /// <summary>
        /// A node is counted once if it matches any requested category, so overlapping flags never
        /// count it twice.
        /// </summary>
        public int Count(Options.Characters options) {
            var count = 0;
            ForEachNode((n, c) => {
                if ((options.HasFlag(Options.Characters.Empty)
                     && n.DisplayedCharacter == null
                     && !n.IsHardcoded) || (options.HasFlag(Options.Characters.Decorators)
                                      && n.IsHardcoded) || (options.HasFlag(Options.Characters.Overflowing)
                                                      && n.IsTemporary) || (options.HasFlag(Options.Characters.Filled)
                                                                      && n.DisplayedCharacter != null)) {
                    count++;
                }
            }, null);
            return count;
        }

        /// <summary>
        /// Sets per-node substitutes that ToString shows in empty slots. Empty text clears them;
        /// text of exactly Count(false) characters is assigned node by node, literals included. Any
        /// other length is ignored.
        /// </summary>
        public void OverrideMask(string newMask) {
            if (newMask.Length != 0 && newMask.Length != Count(false))
                return;
            var characters = new Queue<char>(newMask);
            var clearMask = characters.Count == 0;
            ForEachNode(n => {
                if (clearMask) {
                    n.OverrideCharacter = null;
                } else {
                    n.OverrideCharacter = characters.Dequeue();
                }
            }, null);
        }

        /// <summary>
        /// Returns the caret position just after the last typed character. When a literal follows
        /// that character, is that character's node, or is the head, the position moves forward to
        /// the next editable slot. It does not move when it would land on a final literal. For
        /// example, ##-## holding 12 has its last filled index at 1, and the '-' follows, so the
        /// result is 3.
        /// </summary>
        public int GetMaxFilledLength() {
            var count = 0;
            var lastDisplayedSymbolIdx = 0;
            MaskNode node = null;
            ForEachNode(n => {
                if(n.DisplayedCharacter != null) {
                    lastDisplayedSymbolIdx = count;
                    node = n;
                }
                count++;
            }, null);
            if((node?.NextNode != null && node.NextNode.IsHardcoded) || (node != null && node.IsHardcoded) || (_head != null && _head.IsHardcoded)) {
                var pos = GetValidSelection(lastDisplayedSymbolIdx + 1, false, 0, true);
                var foundNode = GetNode(pos, false);
                if (foundNode != null && foundNode.IsHardcoded && foundNode.NextNode == null)
                    return lastDisplayedSymbolIdx + 1;
                return pos;
            } else if(Count(Options.Characters.Filled) == 0) {
                return lastDisplayedSymbolIdx;
            } else {
                return lastDisplayedSymbolIdx + 1;
            }
        }

        public void ForEachNode(System.Action<MaskNode> action, MaskNode startingNode = null) {
            ForEachNode((n, _) => action(n), startingNode);
        }

        /// <summary>
        /// NextNode is read after the action runs. An action may therefore unlink the current node
        /// (InternalRemove) or append a node after it (InternalInsert), and the walk continues to
        /// whatever follows it. LoopControl.Break stops the walk after the current node.
        /// </summary>
        public void ForEachNode(System.Action<MaskNode, LoopControl> action, MaskNode startingNode) {
            var node = startingNode ?? _head;
            var control = new LoopControl();
            if (node == null) return;
            while (true) {
                action(node, control);
                if (control.ProcessBreak()) break;
                var nextNode = node.NextNode;
                if (nextNode != null) {
                    node = nextNode;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Clears count positions from start, with literals counted as positions. Typed characters
        /// are cleared from editable nodes, temporary nodes are unlinked, and literals are left
        /// alone. The shift then points back to the nearest editable position, with one added when
        /// the removal began at or just after a literal. A start past the tail changes nothing and
        /// leaves shift at 0.
        /// </summary>
        private void InternalRemove(int start, int count, out int shift) {
            var node = GetNode(start, false);
            shift = 0;
            if (node == null) return;
            ForEachNode((curNode, control) => {
                if (count == 0) {
                    control.Break();
                    return;
                }
                if (!curNode.IsHardcoded) {
                    if (curNode.IsTemporary) {
                        curNode.PreviousNode.NextNode = curNode.NextNode;
                        if (curNode.NextNode != null)
                            curNode.NextNode.PreviousNode = curNode.PreviousNode;
                    } else {
                        curNode.DisplayedCharacter = null;
                    }
                }
                count--;
            }, node);
            if (node.IsHardcoded) {
                shift = GetValidSelection(start, true, 0, true) + 1;
            } else {
                if (node.PreviousNode != null && node.PreviousNode.IsHardcoded) {
                    shift = GetValidSelection(start - 1, true, 0, true) + 1;
                } else {
                    shift = GetValidSelection(start, true, 0, true);
                }
            }
        }

        /// <summary>
        /// Fills editable nodes from start with the string's characters. A character that fails the
        /// slot's regex is discarded. Outside StaticMode, later characters are discarded until one
        /// fits; in StaticMode the slot stays as it was. A literal consumes an input character only
        /// when the whole string is already in full mask form, so pasting 12-34 skips its '-',
        /// while 1234 keeps every digit. With createNewNodes, input left at the tail appends
        /// temporary nodes that accept any character.
        /// </summary>
        private void InternalInsert(string @string, int start, out int shift, bool createNewNodes) {
            var node = GetNode(start, createNewNodes);
            var characters = new Queue<char>(@string);
            var validForm = ValidateString(@string, Options.Validation.BiggerOrEqualLength, true, false);
            shift = 0;
            // When start lies beyond the tail and no node may be created, nothing changes and the
            // caret stays at start.
            if (node == null) {
                shift = start;
                return;
            }
            var nodeIdx = 0;
            var newCursorPos = start;
            ForEachNode((curNode, control) => {
                if (characters.Count == 0) {
                    control.Break();
                    return;
                }
                if (!curNode.IsHardcoded) {
                    var current = characters.Dequeue();
                    if ((curNode.Regex != null && Regex.Match(new string(current, 1), curNode.Regex).Success)
                        || curNode.IsTemporary) {
                        curNode.DisplayedCharacter = current;
                        newCursorPos = nodeIdx + 1;
                    } else if (!_maskOptions.HasFlag(Options.MaskOptions.StaticMode)) {
                        while (characters.TryDequeue(out current)) {
                            if ((curNode.Regex != null && Regex.Match(new string(current, 1), curNode.Regex).Success)
                                || curNode.IsTemporary) {
                                curNode.DisplayedCharacter = current;
                                newCursorPos = nodeIdx + 1;
                                break;
                            }
                        }
                    }
                } else {
                    if (validForm) 
                        characters.Dequeue();
                }
                if (characters.Count > 0 & createNewNodes) {
                    if (curNode.NextNode == null) {
                        curNode.NextNode = new MaskNode() { IsTemporary = true, PreviousNode = curNode };
                    }
                }
                nodeIdx++;
            }, node);
            // The caret goes to the next editable position after the last accepted character.
            shift = GetValidSelection(newCursorPos, false, 0, true);
        }

        /// <summary>
        /// Walks index steps from the head. Past the tail it returns null, or, with
        /// createIfNotFound, appends a single temporary node after the current tail and returns it,
        /// whatever distance remains. For example, index 7 on a five-node mask yields a new sixth
        /// node.
        /// </summary>
        private MaskNode GetNode(int index, bool createIfNotFound) {
            var result = _head;
            for (var i = 0; i < index; i++) {
                if (result.NextNode == null) {
                    if (!createIfNotFound)
                        return null;
                    var overflownNode = new MaskNode {
                        IsTemporary = true,
                        PreviousNode = result
                    };
                    result.NextNode = overflownNode;
                    return overflownNode;
                } else {
                    result = result.NextNode;
                }
            }
            return result;
        }

        public class Options {
            [System.Flags]
            public enum Characters : int {
                None = 0,
                Decorators = 1,
                Filled = 2,
                Empty = 4,
                Overflowing = 8,
                Overriden = 16,
                All = Decorators | Filled | Empty | Overflowing | Overriden
            }

            public enum Validation : int {
                SmallerOrEqualLength = 1,
                /// <summary>
                /// MatchLength is 0, the default value of the enum.
                /// </summary>
                MatchLength = 0,
                BiggerOrEqualLength = 2,
                FreeLength = 3
            }

            public enum DecorateOptions : int {
                DecorateEmpty = 0,
                KeepEmpty = 1
            }

            /// <summary>
            /// ReplaceMode makes Insert write in place. StaticMode keeps Remove from re-packing and
            /// keeps InternalInsert from searching past a rejected character. Limitless lets Insert
            /// append temporary nodes, and HideMaskIfEmpty makes ToString return empty text when
            /// nothing is typed.
            /// </summary>
            [System.Flags]
            public enum MaskOptions : int {
                None = 0,
                HideMaskIfEmpty = 1,
                ReplaceMode = 2,
                StaticMode = 4,
                Limitless = 8
            }
        }
    }
}
