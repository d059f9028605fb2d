using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Reflect;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Класс приложения.
    /// </summary>
    [ComVisible(true)]
    [Guid("5F145220-5E00-43EF-A421-7F28CEC469F5")]
    [ProgId("Alnotor.Infrastructure.App")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ReflectionAlias("ПриложениеСМАРТС")]
    public class App : ReflectBase
    {
        /// <summary>
        /// Backing field for ParentId; a null or empty value means the application has no separate
        /// parent.
        /// </summary>
        string parentId;

        /// <summary>
        /// .ctor - конструктор на объекта по умолчанию.
        /// </summary>
        public App()
        {
        }

        /// <summary>
        /// .ctor - конструктор на объекта.
        /// </summary>
        /// <param name="id">идентификатор объекта</param>
        /// <param name="name">имя объекта</param>
        public App(string id, string name)
        {
            // Only this constructor initializes the derived list and the article part; after the
            // parameterless one DerivedApp stays null, so AddDerived and ContainsDerived return
            // false.
            this.Id = id;
            this.Name = name;
            this.MainMarkingPart = "";
            this.DerivedApp = new List<string>();
        }

        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        [ReflectionAlias("Ид")]
        public string Id { get; set; }

        /// <summary>
        /// Имя объекта.
        /// </summary>
        [ReflectionAlias("Имя")]
        public string Name { get; set; }
                
        /// <summary>
        /// Идентификатор базового приложения.
        /// </summary>
        [ReflectionAlias("ИдОсновногоПриложения")]
        public string ParentId
        {
            get
            {
                // An application without a parent is its own base, so the getter never returns
                // null or empty unless Id itself is.
                if (string.IsNullOrEmpty(parentId))
                {
                    return this.Id;
                }
                return parentId;
            }

            set
            {
                parentId = value;            
            }
        }

        /// <summary>
        /// Базовое приложение.
        /// </summary>
        [ReflectionAlias("ОсновноеПриложение")]
        public App ParentApp
        {
            get
            {
                // ParentId falls back to Id, so this branch is reached only when Id is also null
                // or empty.
                if (string.IsNullOrEmpty(this.ParentId))
                {
                    return this;
                }

                // Apps is not shown here; if it is an AppCollection, a missing parent yields a
                // blank App rather than null.
                return Apps.FindById(this.ParentId);
            }
        }

        /// <summary>
        /// Уровень приложения.
        /// </summary>
        [ReflectionAlias("УровеньПриложения")]
        public int Level { get; set; }
                
        /// <summary>
        /// Базовая часть артикула.
        /// </summary>
        [ReflectionAlias("БазоваяЧастьАртикула")]
        public string MainMarkingPart { get; set; }

        /// <summary>
        /// Список производных приложений.
        /// </summary>
        protected List<string> DerivedApp { get; set; }
                
        /// <summary>
        /// Метод добавляет идентификатор производного приложения.
        /// </summary>
        public bool AddDerived(string id)
        {
            // Returns false instead of throwing when the list was never created.
            if (DerivedApp == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            // Duplicates are not checked, so the same id can be added more than once.
            DerivedApp.Add(id);
            return true;                
        }

        /// <summary>
        /// Метод проверяет у текушего приложения есть ли производное приложение по коду.
        /// </summary>
        public bool ContainsDerived(string id)
        {
            if (DerivedApp == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            // The comparison is ordinal and case-sensitive.
            return DerivedApp.Contains(id);
        }

        /// <summary>
        /// Проверка на равенство.
        /// </summary>
        public override bool Equals(object obj)
        {
            App that = (obj as App);
            if (that == null) return false;

            // Equality depends only on Id, so two blank instances compare equal; GetHashCode is
            // not overridden to match.
            return this.Id == that.Id;
        }
    }
}
