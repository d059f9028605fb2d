/*
 * Attribute that tags a class or struct with an EntityTypeCode, read back through TypeCode; the
 * code can be given as an enum value or as an int.
 */
using System;
namespace Alnotor.DataCollection {

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class EntityTypeAttribute : Attribute {

        #region Properties

        private EntityTypeCode typeCode;
        /// <summary>Entity type</summary>
        public EntityTypeCode TypeCode {
            get { return this.typeCode; }
        }

        #endregion

        #region Construction

        /// <summary>
        /// With no argument, the code is EntityTypeCode.Default.
        /// </summary>
        public EntityTypeAttribute()
            : this(EntityTypeCode.Default) {
        }

        public EntityTypeAttribute(EntityTypeCode typeCode) {
            this.typeCode = typeCode;
        }

        // 140's QueryItem names its kind by number
        public EntityTypeAttribute(int typeCode)
            : this((EntityTypeCode)typeCode) {
        }

        #endregion
    }
}
