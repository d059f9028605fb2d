using System;
using System.Collections;
using Alnotor.Warehouse.Compact.EnvironmentTest;
using Alnotor.Collections;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact
{
    public static class CollectionsCloneExtensions
    {
        /// <summary>
        /// Создание копии коллекции на основе коллекции-образца любого типа так, чтобы любой индексатор внутри коллекции
        /// - имел бы такой же тип коллекции (если ссылка на экземпляр коллекции 
        /// - поддерживает какие-то очереди и циклические буфера на основе ICollection - чтобы вернуть экземпляр такого же типа. 
        /// - и чтобы обычная строка не была бы представлена как символьный массив 
        /// </summary>
        /// <param name="refrenceCollection">Коллекция, на основе которой будет создан экземпляр пустой копии,
        /// содержащий в себе внутренние сложные типы и позволяющий передавать в добавляемые объекты сложные структуры.</param>
        /// <param name="elementsToCopy">Коллекция, содержащая объекты для скопиорванния</param>
        /// <returns></returns>
        public static IList CreateCopyByCollectionReferenceType(this ICollection elementsToCopy, ICollection refrenceCollection)
        {
            ISupportPullCollection supportedCollectionType = null;
            if (refrenceCollection != null)
                supportedCollectionType = refrenceCollection as ISupportPullCollection;

            IList destinationRipeCollection = null;
            if (supportedCollectionType != null)
                destinationRipeCollection = supportedCollectionType.CreateEmptyForPullResult();
            else
                destinationRipeCollection = CreateLinesBasedOnExampleType(refrenceCollection);

            // A DocumentItemCollection target is bound to the reference collection's document
            // before items are added.
            if (destinationRipeCollection is DocumentItemCollection) ((DocumentItemCollection)destinationRipeCollection).InternalSetDocument((refrenceCollection as DocumentItemCollection).Document);

            foreach (object objElement in elementsToCopy)
                destinationRipeCollection.Add(objElement);
            return destinationRipeCollection;
        }

        private static System.Collections.IList CreateLinesBasedOnExampleType(System.Collections.ICollection example)
        {
            try
            {
                if (example is System.Collections.IList)
                    return (IList)Activator.CreateInstance(example.GetType());
                else
                    return new System.Collections.ArrayList();
            }
            catch
            {
                return new System.Collections.ArrayList();
            }
        }
    }
}
