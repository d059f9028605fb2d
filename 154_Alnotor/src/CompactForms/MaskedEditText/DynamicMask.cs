/*
 * Fills a mask from typed text and records each filled node in a list that pairs it with its
 * position in the displayed text and in the source mask. Insert walks the nodes from the start
 * position and places each non-space character in the first node whose pattern accepts it. When
 * input lands on a position that is already filled, Insert rebuilds the whole raw text with the
 * string spliced in, and keeps the result only if it reproduces that text exactly. Remove clears
 * characters through the same list, and ToString renders hardcoded nodes literally and empty
 * inputs as spaces. GetValidMask reorders digit placeholders before the mask is built.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;

namespace Alnotor.CompactForms.MaskedEditText
{
    public class DynamicMask : Mask
    {
        /// <summary>
        /// Filled nodes in the order they were filled. Insert matches InViewPosition against the
        /// cursor and Remove matches it against start. The last entry is where appended input
        /// continues.
        /// </summary>
        private List<MaskNodePositionMapping> _realInputMaskNodes = new List<MaskNodePositionMapping>();

        public DynamicMask(string maskString, INodeTypeProvider nodeTypeProvider, params Options.MaskOptions[] options) : base(maskString, nodeTypeProvider, options)
        {
        }

        public override void Insert(string @string, int start, out int shift, bool? createNewNodes = null)
        {
            // A null createNewNodes is treated as false.
            if (createNewNodes == null)
            {
                createNewNodes = false;
            }

            InternalInsert(@string, start, out shift, createNewNodes.Value);
        }

        protected override void InternalInsert(string @string, int start, out int shift, bool createNewNodes)
        {
            var node = GetNode(start, createNewNodes);
            // Spaces are stripped before queueing, so a space never occupies a node.
            @string = @string.Replace(" ", string.Empty);

            var characters = new Queue<char>(@string);
            ValidateString(@string, Options.Validation.BiggerOrEqualLength, true, false);

            shift = 0;
            // With no node at start, nothing is inserted and the shift is start itself.
            if (node == null)
            {
                shift = start;
                return;
            }

            var nodeIdx = 0;

            var newCursorPos = start;
            // Counts the hardcoded nodes passed so far, so newCursorPos + nodeIndex is the
            // position in the displayed text. For example, with mask "00-00" and start 0, the
            // third digit is typed at 2 + 1 = 3, after the '-'.
            int nodeIndex = 0;
            ForEachNode(delegate (MaskNode currentNode, LoopControl control)
           {
               if (characters.Count == 0)
               {
                   control.Break();
                   return;
               }

               // if node is not hardcoded and it should be filled
               if (!currentNode.IsHardcoded)
               {
                   // The character is dequeued before a node is found for it, so any early return
                   // below drops it.
                   var currentChar = characters.Dequeue();
                   var maskNode = default(MaskNode);
                   var attempts = 0;

                   // Once some nodes are filled, the position decides between appending after the
                   // last filled node and splicing into the middle.
                   if (_realInputMaskNodes.Count > 0)
                   {
                       MaskNodePositionMapping matchedNode = null;

                       foreach (var nodIt in _realInputMaskNodes)
                       {
                           if (nodIt.InViewPosition == newCursorPos + nodeIndex)
                           {
                               matchedNode = nodIt;
                               break;
                           }
                       }

                       // The position is not filled yet, so the search starts after the last
                       // filled node rather than at currentNode. Its source position is the last
                       // node's source position plus the nodes skipped, plus one.
                       if (matchedNode == null)
                       {
                           var lastNode = default(MaskNodePositionMapping);

                           if (_realInputMaskNodes.Count > 0)
                           {
                               lastNode = _realInputMaskNodes.Last();
                           }

                           if (lastNode == null)
                           {
                               return;
                           }

                           maskNode = GetAppropriateNode(lastNode.Node.NextNode, currentChar, ref attempts);
                           if (maskNode == null)
                           {
                               return;
                           }

                           maskNode.DisplayedCharacter = currentChar;
                           _realInputMaskNodes.Add(new MaskNodePositionMapping(maskNode, newCursorPos + nodeIndex, lastNode.InSourceMaskPosition + attempts + 1));
                           newCursorPos++;
                       }
                       else
                       {
                           // The position is already filled: splice the whole input string into
                           // the raw text at the cursor, or append it if the cursor is past the
                           // end. For example, raw "12" with cursor 1 and input "5" gives "152".
                           var currentText = GetRaw();
                           var newText = string.Empty;
                           if (newCursorPos > currentText.Length)
                           {
                               newText = currentText.Insert(currentText.Length, @string);
                           }
                           else
                           {
                               newText = currentText.Insert(newCursorPos, @string);
                           }

                           var removeShift = default(int);
                           // Removing the full count takes the clear-everything path and empties
                           // _realInputMaskNodes, so the recursive insert from 0 goes through the
                           // first-fill branch below.
                           InternalRemove(0, Count(Options.Characters.All), out removeShift);
                           InternalInsert(newText.ToString(), 0, out removeShift, false);

                           // The raw text equals newText only if every character found a node. In
                           // that case the cursor moves past the whole input.
                           if (GetRaw().Equals(newText.ToString()))
                           {
                               characters.Clear();
                               newCursorPos += @string.Length;
                               control.Break();
                               return;
                           }

                           // The spliced text did not fit, so the previous text is restored and
                           // the input is discarded.
                           InternalRemove(0, Count(Options.Characters.All), out removeShift);
                           InternalInsert(currentText, 0, out removeShift, false);
                           characters.Clear();
                           control.Break();
                           return;
                       }
                   }
                   else
                   {
                       // First fill: the search starts at the current node. The source position
                       // adds the nodes skipped, counted in attempts.
                       maskNode = GetAppropriateNode(currentNode, currentChar, ref attempts);
                       if (maskNode == null)
                       {
                           return;
                       }

                       maskNode.DisplayedCharacter = currentChar;
                       _realInputMaskNodes.Add(new MaskNodePositionMapping(maskNode, newCursorPos + nodeIndex, newCursorPos + attempts + nodeIndex));
                       newCursorPos++;
                   }
               }
               else
               {
                   nodeIndex++;
               }

               nodeIdx++;
               return;
           },
              node);

            shift = GetValidSelection(newCursorPos, false, 0, true);
        }

        public override string ToString(bool? showEmptyMask, params Options.Characters[] characters)
        {
            // An explicit argument wins. Otherwise the empty mask is shown unless the
            // HideMaskIfEmpty flag is set.
            var realShowEmptyMask = showEmptyMask ?? (_maskOptions & Options.MaskOptions.HideMaskIfEmpty) == 0;

            var combinedCharacters = Options.Characters.None;
            foreach (var arg in characters)
            {
                combinedCharacters |= arg;
            }

            var result = new StringBuilder();

            // When the mask is hidden and no node is filled, the result is empty.
            if (!realShowEmptyMask && Count(Options.Characters.Filled) == 0)
            {
                return String.Empty;
            }

            // Empty nodes become spaces only when the mask has hardcoded characters, which keeps
            // those characters at fixed positions. Otherwise an empty node adds nothing.
            var needDisplayWhiteSpaces = MaskContainsHarcodedChars();

            ForEachNode(delegate (MaskNode node, LoopControl control)
            {
                if (node.IsHardcoded)
                {
                    result.Append(node.Character);
                    return;
                }

                if (needDisplayWhiteSpaces)
                {
                    if (node.DisplayedCharacter == null)
                    {
                        result.Append(' ');
                        return;
                    }
                }

                result.Append(node.DisplayedCharacter);
            });

            return result.ToString();
        }

        protected override void InternalRemove(int start, int count, out int shift)
        {
            shift = 0;
            // Removing the total count clears every filled node at once.
            if (Count(Options.Characters.All) == count)
            {
                foreach (var item in _realInputMaskNodes)
                {
                    item.Node.DisplayedCharacter = null;
                }

                _realInputMaskNodes.Clear();
            }
            else
            {
                // Starting at the entry whose InViewPosition equals start, consecutive entries in
                // list order are cleared until count runs out. For example, with entries at 0, 1
                // and 3, start 1 and count 2 clear 1 and 3. If no entry matches start, nothing is
                // removed.
                bool removing = false;
                List<MaskNodePositionMapping> willRemove = new List<MaskNodePositionMapping>();
                foreach (var it in _realInputMaskNodes)
                {
                    if (count == 0)
                    {
                        break;
                    }

                    if (removing || it.InViewPosition == start)
                    {
                        it.Node.DisplayedCharacter = null;
                        willRemove.Add(it);
                        count--;
                        removing = true;
                    }
                }

                // Entries are removed after the loop because a List cannot change while a foreach
                // runs over it.
                _realInputMaskNodes.RemoveAll(delegate (MaskNodePositionMapping item)
                {
                    return willRemove.Contains(item);
                });
            }

            shift = GetValidSelection(start, true, 0, true);
        }

        /// <summary>
        /// Within each '.'-separated group, all '0' placeholders are moved before all '#'
        /// placeholders. Every other character is then reinserted at its original index, in
        /// ascending order. For example, "#0.0#" becomes "0#.0#", and "0#-#0" becomes "00-##"
        /// because '-' does not end a group.
        /// </summary>
        protected override string GetValidMask(string mask)
        {
            var inputMask = new StringBuilder();
            var requiredPart = new StringBuilder();
            var optionalPart = new StringBuilder();
            var hardcodedChars = new List<HarcodedChar>();

            for (var i = 0; i < mask.Length; i++)
            {
                if (mask[i] == '0')
                {
                    requiredPart.Append(mask[i]);
                    continue;
                }

                if (mask[i] == '#')
                {
                    optionalPart.Append(mask[i]);
                    continue;
                }

                if (mask[i] == '.')
                {
                    inputMask.Append(requiredPart).Append(optionalPart).Append(mask[i]);
                    requiredPart.Length = 0;
                    optionalPart.Length = 0;
                }
                else
                {
                    hardcodedChars.Add(new HarcodedChar(mask[i], i));
                }
            }

            inputMask.Append(requiredPart).Append(optionalPart);
            foreach (var item in hardcodedChars)
            {
                inputMask.Insert(item.Position, item.Character.ToString());
            }

            return inputMask.ToString();
        }

        /// <summary>
        /// countAttempts is increased by the number of nodes skipped before the returned node, and
        /// it feeds the source position.
        /// </summary>
        private MaskNode GetAppropriateNode(MaskNode node, char @char, ref int countAttempts)
        {
            if (node == null)
            {
                return null;
            }
         
            MaskNode current = node;
            MaskNode emptyRequiredNode = null;

            // Walks back to the head while overwriting the match, so the earliest required, empty,
            // non-hardcoded node before this one is kept.
            for (; current != null && current.PreviousNode != null; current = current.PreviousNode)
            {
                if (current.PreviousNode.IsRequiredDisplayCharacter)
                {
                    if (current.PreviousNode.DisplayedCharacter == null && !current.PreviousNode.IsHardcoded)
                    {
                        emptyRequiredNode = current.PreviousNode;
                    }
                }
            }

            // An earlier required gap must be filled first. The character goes there only if it
            // fits that node or the node is temporary; otherwise nothing is returned.
            if (emptyRequiredNode != null)
            {
                // && binds tighter than ||, so a temporary node accepts any character.
                if (emptyRequiredNode.Regex != null && System.Text.RegularExpressions.Regex.Match(new string(@char, 1), emptyRequiredNode.Regex).Success || emptyRequiredNode.IsTemporary)
                {
                    return emptyRequiredNode;
                }

                return null;
            }

            // Hardcoded nodes never take input, so the search skips to the next node.
            if (node.IsHardcoded)
            {
                countAttempts++;
                return GetAppropriateNode(node.NextNode, @char, ref countAttempts);
            }

            if ((node.Regex != null
                     && System.Text.RegularExpressions.Regex.Match(new string(@char, 1), node.Regex).Success)
                || (node.IsTemporary == true))
            {
                return node;
            }

            // A required node that rejects the character ends the search. An optional node is
            // skipped instead.
            if (node.IsRequiredDisplayCharacter)
            {
                return null;
            }
            else if (!node.IsRequiredDisplayCharacter)
            {
                // In this case string hasn't come through node
                countAttempts++;
                return GetAppropriateNode(node.NextNode, @char, ref countAttempts);
            }

            return null;
        }

        private bool MaskContainsHarcodedChars()
        {
            bool contains = false;
            // Stops at the first hardcoded node.
            ForEachNode(delegate (MaskNode node, LoopControl control)
            {
                if (node.IsHardcoded)
                {
                    contains = true;
                    control.Break();
                }
            });

            return contains;
        }

        /// <summary>
        /// A non-placeholder character of the mask string with its index in that string, used by
        /// GetValidMask to put it back.
        /// </summary>
        internal struct HarcodedChar
        {
            public char Character { get; set; }

            public int Position { get; set; }

            public HarcodedChar(char character, int position)
            {
                // The struct is assigned default first, because older C# requires every field of a
                // struct to be assigned before its auto-properties are set in its constructor.
                this = default;
                Character = character;
                Position = position;
            }
        }

        /// <summary>
        /// Pairs a filled node with its position in the displayed text, which includes hardcoded
        /// characters, and its position in the source mask.
        /// </summary>
        internal class MaskNodePositionMapping
        {
            public MaskNodePositionMapping(MaskNode node, int inViewPosition, int inSourceMaskPosition)
            {
                Node = node;
                InViewPosition = inViewPosition;
                InSourceMaskPosition = inSourceMaskPosition;
            }

            public MaskNode Node { get; set; }

            public int InViewPosition { get; set; }

            public int InSourceMaskPosition { get; set; }
        }
    }
}
