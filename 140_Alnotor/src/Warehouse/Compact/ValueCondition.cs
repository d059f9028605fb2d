using System;
using System.Globalization;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Условие, выполняющееся, когда значения двух список значений совпадают
    /// </summary>
    public class ValueCondition : Condition
    {
        /// <summary>
        /// Хранит значение сравниваемой переменной, значение которой нужно получать из сессии.
        /// </summary>
        private string firstValue;

        /// <summary>
        /// Хранит значение, с которым сравнивается переменная сессии.
        /// Ее можно задать булевским значением, а также найти в сессии значение неизвестной переменной.
        /// Для этого в шаблоне ставятся значки доллара и при выполнении Session.ProcessTemplate они заменяются
        /// найденным значением.
        /// </summary>
        private string secondValue;

        /// <summary>
        /// Параметр, котрый описывает какое сравнение производим со значениями переменных
        /// </summary>
        private CompareType conditionType = CompareType.Equals;

        /// <summary>
        /// задает тип переменных, которые сравниваются
        /// </summary>
        private TypeCode dataType = TypeCode.String;

        public ValueCondition()
            : base()
        {
        }

        /// <summary>
        /// Хранит значение сравниваемой переменной, значение которой нужно получать из сессии.
        /// </summary>
        public string FirstValue
        {
            get
            {
                return firstValue;
            }

            set
            {
                firstValue = value;
            }
        }

        /// <summary>
        /// Хранит значение, с которым сравнивается переменная сессии.
        /// Их можно задать булевскими значениями, а также найти в сессии значения неизвестных переменных.
        /// Для этого в шаблонах ставятся служебные символы, которым после Session.ProcessTemplate
        /// присваиваются значения переменных из сессии.
        /// </summary>
        public string SecondValue
        {
            get
            {
                return secondValue;
            }

            set
            {
                secondValue = value;
            }
        }

        /// <summary>
        /// Параметр, который описывает как сравнить переменные.
        /// Например: больше/меньше/равно/не равно.
        /// </summary>
        public CompareType ConditionType
        {
            get
            {
                return conditionType;
            }

            set
            {
                conditionType = value;
            }
        }

        /// <summary>
        /// задает тип переменных, которые сравниваются
        /// </summary>
        public TypeCode DataType
        {
            get
            {
                return dataType;
            }

            set
            {
                dataType = value;
            }
        }

        /// <summary>
        /// Выполняется проверка по вашему усмотрению.
        /// </summary>
        /// <returns>true в случае успеха</returns>
        public override bool Execute(ActionSession session)
        {
            // Empty or missing operand names and NotFoundObject results are all treated as null.
            // When both operands end up null, only Equals succeeds.
            object value1 = null;
            if (firstValue != null && firstValue.Length != 0)
                value1 = session.FindTemplateValue(firstValue);

            if (value1 is NotFoundObject)
                value1 = null;

            object value2 = null;
            if (secondValue != null && secondValue.Length != 0)
                value2 = session.FindTemplateValue(secondValue);

            if (value2 is NotFoundObject)
                value2 = null;

            if (value1 == null && value2 == null)
            {
                if (conditionType == CompareType.Equals)
                    return true;
                else
                    return false;
            }

            // A DataType that is not handled below makes the condition false. It does not throw.
            switch (dataType)
            {
                case TypeCode.Object:
                    // В случае сравнения объектов можем за счет сервиса
                    // прикручивать реализацию операций
                    if (conditionType == CompareType.Equals)
                        return ObjectOp.Equals(value1, value2);
                    else if (conditionType == CompareType.NotEquals)
                        return !ObjectOp.Equals(value1, value2);
                    else
                        throw new Exception("Condition operation is not supported for Object type.");

                case TypeCode.String:
                    return CompareStrings(value1, value2);

                case TypeCode.DateTime:
                    return CompareDateTime(value1, value2);

                case TypeCode.Int32:
                    return CompareInt(value1, value2);

                case TypeCode.Double:
                    return CompareDouble(value1, value2);

                case TypeCode.Boolean:
                    return CompareBool(value1, value2);
                    
            }

            return false;
        }

        private bool CompareDateTime(object first, object second)
        {
            DateTime v1 = Convert.ToDateTime(first, CultureInfo.InvariantCulture);
            DateTime v2 = Convert.ToDateTime(second, CultureInfo.InvariantCulture);
            return CompareConditional(v1, v2);
        }

        /// <summary>
        /// Сравнение значений строковых переменных.
        /// </summary>
        /// <returns>True если условия выполнены</returns>
        public bool CompareStrings(object first, object second)
        {
            if (first == null)
                first = "";

            if (second == null)
                second = "";

            // Strings are compared without regard to case, and null counts as an empty string, so
            // null equals "".
            string v1 = first.ToString().ToLower();
            string v2 = second.ToString().ToLower();

            return CompareConditional(v1, v2);
        }

        /// <summary>
        /// Сравнение целых переменных.
        /// </summary>
        /// <returns>True если условия выполнены</returns>
        private bool CompareInt(object first, object second)
        {
            // A single null operand reaches Convert as null here, which compares as 0 rather than
            // failing.
            int v1 = Convert.ToInt32(first);
            int v2 = Convert.ToInt32(second);

            return CompareConditional(v1, v2);
        }

        private bool CompareDouble(object first, object second)
        {
            double v1 = QuickConvert.ToDouble(first, "first value");
            double v2 = QuickConvert.ToDouble(second, "second value");

            return CompareConditional(v1, v2);
        }

        /// <summary>
        /// Сравнение бинарных переменных.
        /// </summary>
        /// <returns>True если условия выполнены</returns>
        private bool CompareBool(object first, object second)
        {
            bool v1 = QuickConvert.ToBoolean(first, "first value");
            bool v2 = QuickConvert.ToBoolean(second, "second value");

            return CompareConditional(v1, v2);
        }

        /// <summary>
        /// Ordering follows each type's CompareTo. More and Less are also available for strings and
        /// booleans, where false sorts before true.
        /// </summary>
        private bool CompareConditional(IComparable v1, IComparable v2)
        {
            switch (this.conditionType)
            {
                case CompareType.Equals:
                    return (v1.CompareTo(v2) == 0);

                case CompareType.NotEquals:
                    return !(v1.CompareTo(v2) == 0);

                case CompareType.More:
                    return (v1.CompareTo(v2) > 0);

                case CompareType.Less:
                    return (v1.CompareTo(v2) < 0);

                default:
                    throw new Exception(string.Format("Undefined CompareType value {0}(={1}).",
                        this.conditionType.ToString(), (int)this.conditionType));
            }
        }


    }
}
