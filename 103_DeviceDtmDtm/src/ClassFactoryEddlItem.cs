/*
 * Builds a separate EDDL item object from a base item. Callers get the single shared factory from
 * CreateClassFactoryEddlItem and pass a base item to CreateInstance. CreateInstance switches on
 * the item's type and hands it to the EddlMenu, EddlVariable or EddlMethod constructor, which
 * copies its fields.
 */
using Welbetor.Dds.Hart;

namespace DeviceDtm.Dtm
{
    public class ClassFactoryEddlItem
    {
        /// <summary>
        /// Created on the first call to CreateClassFactoryEddlItem and returned by every later
        /// call.
        /// </summary>
        private static ClassFactoryEddlItem _eddlItem = null;

        public static ClassFactoryEddlItem CreateClassFactoryEddlItem()
        {
            // このメソッドしか使わないのでseelton.
            if (null == _eddlItem)
            {
                _eddlItem = new ClassFactoryEddlItem();
            }

            return _eddlItem;
        }

        /// <summary>
        /// Returns null when baseItem is null or when its type is not MENU, VARIABLE or METHOD. The
        /// constructors only read baseItem, so the caller's reference is not reassigned.
        /// </summary>
        public IItemBaseInformation CreateInstance(ref IItemBaseInformation baseItem)
        {
            IItemBaseInformation eddlItemInstance = null;

            if (null == baseItem)
            {
                return eddlItemInstance;
            }

            switch (baseItem.type)
            {
                case ItemType.MENU:
                    eddlItemInstance = CreateMenuItemInstance(ref baseItem);
                    break;
                case ItemType.VARIABLE:
                    eddlItemInstance = CreateVariableItemInstance(ref baseItem);
                    break;
                case ItemType.METHOD:
                    eddlItemInstance = CreateMethodItemInstance(ref baseItem);
                    break;
                default:
                    break;
            }

            return eddlItemInstance;
        }

        private IItemBaseInformation CreateMethodItemInstance(ref IItemBaseInformation baseItem)
        {
            return new EddlMethod(ref baseItem);
        }

        private IItemBaseInformation CreateVariableItemInstance(ref IItemBaseInformation baseItem)
        {
            return new EddlVariable(ref baseItem);
        }

        private IItemBaseInformation CreateMenuItemInstance(ref IItemBaseInformation baseItem)
        {
            return new EddlMenu(ref baseItem);
        }
    }
}
