/*
 * Holds one frame of a parser stack: the grammar item being tried, its parse phase, collected
 * child items, an iteration count, a start index and at most one pending token rollback point.
 * GetRollbackPoint takes that point once and returns the same one until RollbackPoint rewinds or
 * CommitPoint keeps the position; both clear it, so the next call takes a fresh point.
 */
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Parsing
{
    public class StackNode
    {
        private GrammarItem _gi;
        private StackNodeParseState _state;

        private CodeItem _result;
        private List<CodeItem> _codeItems;
        private int _iteration;
        private int _startIndex;

        private TokensReader.RollbackPoint _rollbackPoint;

        /// <summary>
        /// State keeps its default, TryParseEnter, the enum's first member.
        /// </summary>
        public StackNode(GrammarItem gi)
        {
            _gi = gi;
        }

        public StackNode(GrammarItem gi, StackNodeParseState state)
        {
            _gi = gi;
            _state = state;
        }

        public GrammarItem GrammarItem
        {
            get { return _gi; }
            set { _gi = value; }
        }
        public StackNodeParseState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public CodeItem Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Created on first access; CodeItemListCount reads the count without creating the list.
        /// </summary>
        public List<CodeItem> CodeItemList
        {
            get
            {
                if (_codeItems == null)
                {
                    _codeItems = new List<CodeItem>();
                }
                return _codeItems;
            }
        }
        public int CodeItemListCount
        {
            get
            {
                if (_codeItems == null)
                {
                    return 0;
                }
                return _codeItems.Count;
            }
        }

        public int Iteration
        {
            get { return _iteration; }
            set { _iteration = value; }
        }

        public int StartIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }

        /// <summary>
        /// tr is ignored while a point is already pending.
        /// </summary>
        public TokensReader.RollbackPoint GetRollbackPoint(TokensReader tr)
        {
            if (_rollbackPoint != null)
            {
                return _rollbackPoint;
            }
            _rollbackPoint = tr.GetRollbackPoint();
            return _rollbackPoint;
        }
        public void RollbackPoint()
        {
            if (_rollbackPoint != null)
            {
                _rollbackPoint.Rollback();
                _rollbackPoint = null;
            }
        }
        public void CommitPoint()
        {
            if (_rollbackPoint != null)
            {
                _rollbackPoint.DisableRollback();
                _rollbackPoint = null;
            }
        }
        /// <summary>
        /// Returns -1 when no point is pending.
        /// </summary>
        public int GetRollbackPosition()
        {
            if (_rollbackPoint == null)
            {
                return -1;
            }
            return _rollbackPoint.Position;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GrammarItem.GetType().Name);
            sb.Append(" ").Append(_state.ToString());
            return sb.ToString();
        }

    }
}
