/*
 * Holds a process mode and a set of tag operations keyed by each operation's Id cast to int. AddOp
 * registers operations, GetOp looks one up, and Reset returns both to the starting Unknown state.
 */
using System.Collections.Generic;
using System;
using Impinj.OctaneSdk;

namespace MelleVia
{
    public class ImpinjSequenceDescription
    {
        private ImpinjProcessMode _mode;
        private Dictionary<int, TagOp> _operations = new Dictionary<int, TagOp>();

        public ImpinjSequenceDescription()
        {
            _mode = ImpinjProcessMode.Unknown;
        }

        public ImpinjProcessMode Mode {
            get {
                return _mode;
            }

            set {
                _mode = value;
            }
        }

        public void AddOp(TagOp op)
        {
            // Rejects a second operation with an Id already in the set, so each key maps to one
            // operation.
            if (_operations.ContainsKey((int)op.Id))
            {
                throw new Exception("Внутренняя ошибка. Идентификатор команды записи или чтения уже используется.");
            }

            _operations.Add((int)op.Id, op);
        }

        public void ClearOps()
        {
            _operations.Clear();
        }

        /// <summary>
        /// Unlike ClearOps, this also puts the mode back to Unknown.
        /// </summary>
        public void Reset()
        {
            _mode = ImpinjProcessMode.Unknown;
            _operations.Clear();
        }

        /// <summary>
        /// Returns null rather than throwing when no operation has that Id.
        /// </summary>
        public TagOp GetOp(int opId)
        {
            TagOp op = null;

            if (_operations.TryGetValue(opId, out op))
            {
                return op;
            }

            return null;
        }

        public int GetCount()
        {
            return _operations.Count;
        }
    }
}
