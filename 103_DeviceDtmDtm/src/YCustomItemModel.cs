/*
 * Keeps a list of custom item rules read from an XML document and uses them to replace item
 * information returned by the device model. Init has to run first: it clears the list and refills
 * it from the UiFunctionAccess elements, and until then ProcessReadEddlItem passes every response
 * through unchanged. For online-parameter reads, a matching symbol name swaps the item for a
 * UiFunctionAccess instance. That instance is built from the rule's function id, the function item
 * the device model finds and the rule's masks.
 */
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure;
using Fdt.Dtm.Functions;
using Fdt.Dtm.Infrastructure.DataTypes;
using System;
using System.Collections.Generic;
using System.Xml;

namespace DeviceDtm.Dtm
{
    public class YCustomItemModel
    {
        private YDeviceModel deviceModel;
        public bool HasItems
        {
            get { return items.Count > 0; }
        }
        private List<IItemCustomInformation> items = new List<IItemCustomInformation>();

        public YCustomItemModel(YDeviceModel _deviceModel)
        {
            deviceModel = _deviceModel;
        }

        public void Init(XmlDocument doc)
        {
            items.Clear();

            //UiFunctionAccessリストを取得
            XmlNodeList nodeList = doc.GetElementsByTagName("UiFunctionAccess");
            foreach( XmlNode node in nodeList)
            {
                foreach(XmlNode child in node)
                {
                    //UiFunctionAccessアイテム情報を構築
                    string symName = deviceModel.GetXmlAttributeValue(child, "sym_name", "");
                    // "-1" is passed as the fallback value, and a result of -1 makes the loop skip
                    // this child. Text that is not a number makes Int32.Parse throw.
                    int functionId = Int32.Parse(deviceModel.GetXmlAttributeValue(child, "functionId", "-1"));

                    //functionIdは必須
                    if (functionId == -1) continue;

                    uint masks = 0;
                    //Masksタグ解析
                    foreach(XmlNode tag in child)
                    {
                        if(tag.Name == "Masks")
                        {
                            foreach(XmlNode maskNode in tag)
                            {
                                // Each mask is parsed as hex and added to the running total, so
                                // masks 01 and 04 give 5.
                                masks += Convert.ToUInt32(maskNode.InnerText,16);
                            }
                        }
                    }

                    items.Add(new UiFunctionAccessItem()
                    {
                        sym_name = symName,
                        functionId = functionId,
                        Masks = masks
                    });
                }
            }
        }

        public DtmResponseMessage ProcessReadEddlItem(Messages.ReadEddlItemInformationRequestMessage requestMessage)
        {
            var response = deviceModel.ProcessReadEddlItem(requestMessage);

            if (requestMessage.FunctionId != KnownFunctions.OnlineParameters.Id)
            {
                return response;
            }

            // Matching is left to each item's IsEquals, called with the symbol name, and the first
            // match wins.
            var mItem = items.Find(x => x.IsEquals(response.BaseItem.sym_name));
            if (mItem == null)
            {
                return response;
            }

            //新しくしたいのでnewする
            Welbetor.Dds.Hart.IItemBaseInformation newItem = null;
            switch (mItem.Type)
            {
                case CustomItemType.UiFunctionAccess:
                    UiFunctionAccessItem uiFunction = mItem as UiFunctionAccessItem;
                    FunctionItem functionItem = deviceModel.FindFunctionItem(uiFunction.functionId);
                    if (functionItem != null)
                    {
                        newItem = UiFunctionAccess.CreateInstance(
                                response.BaseItem,
                                uiFunction.functionId,
                                functionItem,
                                uiFunction.Masks
                            );
                    }
                    else
                    {
                        newItem = response.BaseItem;//通常版を使う。万一UiFunctionAccessがFunctionNotFoundになっても対処できなくなるがそれは致し方ない。
                    }
                    break;
                default:
                    newItem = response.BaseItem;//このルートはおそらくないけど。
                    break;
            }

            // The response is rebuilt around the new item instead of changing the original
            // response.
            response = new Messages.ReadEddlItemInformationResponseMessage(newItem);

            return response;
        }
    }
}
