/*
 * Base for image item view models. It reads EDDL item information for the given ids through
 * MainFrame and passes the resulting array to an optional callback.
 */
using System;
using Welbetor.Dds.Hart;
using Welbetor.Dtm.EddlViewControl.ViewModels.Extentions;

namespace Welbetor.Dtm.EddlViewControl
{
    public class EddlImageViewModelBase : EddlViewModelBase
    {
        protected void GetItemBaseInformation(uint[] itemIds, Action<IItemBaseInformation[]> callbackAction = null)
        {
            if (MainFrame == null)
            {
                throw new ArgumentNullException("mainFrame");
            }
            // With no callback the read still happens and its result is dropped.
            MainFrame.ReadEddlItemInformation(itemIds, (IItemBaseInformation[] items) =>
            {
                if (callbackAction != null)
                {
                    callbackAction(items);
                }
            });
        }
    }
}
