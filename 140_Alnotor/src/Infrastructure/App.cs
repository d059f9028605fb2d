/*
 * Holds one entity of a hierarchy: its id, name, nesting level, marking part and the ids of
 * entities derived from it. The parent is resolved through ParentId and looked up with
 * Apps.FindById, and equality depends only on Id.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Infrastructure
{
    public class App
    {
        private string id;
        private string name;
        private string parentId;
        private int level;
        private string mainMarkingPart;
        private List<string> derivedApp;


        /// <summary>
        /// This constructor leaves DerivedApp null, so AddDerived and ContainsDerived both return
        /// false until a list is assigned.
        /// </summary>
        public App() { }

        public App(string id, string name)
        {
            this.Id = id;
            this.Name = name;
            this.MainMarkingPart = "";
            this.DerivedApp = new List<string>();
        }

        /// <summary>
        /// Внутренний идентификатор сущности
        /// </summary>
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        
        /// <summary>
        /// Наименование сущности
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        
        public string ParentId
        {
            get {
                // A null or empty parent id falls back to the entity's own Id, so a root entity
                // reports itself as its parent.
                if (String.IsNullOrEmpty(this.parentId))
                    return this.Id;
                return this.parentId;
            }
            set {
                this.parentId = value;
            }
        }

        /// <summary>
        /// Родительская бизнес-сущность
        /// </summary>
        public App ParentApp
        {
            get {
                // ParentId only falls back to Id, so this branch is taken only when Id is also
                // null or empty. A root with a non-empty Id is still looked up by its own Id.
                if (String.IsNullOrEmpty(this.ParentId))
                {
                    return this;
                }
                return Apps.FindById(this.ParentId);
            }
        }

        /// <summary>
        /// Уровень приложения(вложения)
        /// </summary>
        public int Level
        {
            get { return this.level; }
            set { this.level = value; }
        }
        
        /// <summary>
        /// Часть кода маркировки
        /// </summary>
        public string MainMarkingPart
        {
            get { return this.mainMarkingPart; }
            set { this.mainMarkingPart = value; }
        }
        
        /// <summary>
        /// Список идентификаторов производных
        /// Пустой список - нет производных
        /// </summary>
        protected List<string> DerivedApp
        {
            get { return this.derivedApp; }
            set { this.derivedApp = value; }
        }

        /// <summary>
        /// Добавление id производного бизнес-правила
        /// </summary>
        public bool AddDerived(string id)
        {
            // Returns false without adding anything when the list is null or the id is null or
            // empty. A duplicate id is appended again.
            if (this.DerivedApp == null) return false;
            if (String.IsNullOrEmpty(id)) return false;
            this.DerivedApp.Add(id);
            return true;
        }

        /// <summary>
        /// Проверяет <see cref="bool"/> находится ли id производного правила в списке производных данного правила
        /// </summary>
        /// <param name="id">Идентификатор правила</param>
        public bool ContainsDerived(string id)
        {
            if (this.DerivedApp == null) return false;
            if (String.IsNullOrEmpty(id)) return false;
            // Uses the default string comparison, so a match must be exact and case-sensitive.
            return this.DerivedApp.Contains(id);
        }

        public override bool Equals(object obj)
        {
            App a = obj as App;
            if (a == null)
                return false;
            // Two App objects count as equal when their Id strings match, including when both are
            // null, regardless of their other fields.
            return this.Id == a.Id;
        }
    }
}
