using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.Common.Logging;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class ValueItemSubscriptionChecker
    {
        /// <summary>
        /// Groups the fast-updating items by their shared real value and counts, for each group,
        /// the distinct subscribed items across all subscribers.
        /// </summary>
        public void CheckListsAndSetSubscribersInUse(List<ValueItemsDict> valueItemDictsToCheck)
        {
            try
            {
                var valueItemsWithHighUpdateRates = new List<List<ValueItem>>();
                foreach (var valueItemDict in valueItemDictsToCheck)
                {
                   
                    //  Nur ValueItems mit hoher Update-Rate auf Subscriber überprüfen
                    foreach (var valueItem in valueItemDict.Values.Where(x =>x.UpdateRate == IoItemUpdateFrequencyT.E0_5Hz || x.UpdateRate == IoItemUpdateFrequencyT.E1Hz))
                    {
                        // An item joins the first group whose members share its real value;
                        // otherwise it starts a new group.
                        var listFound = false;
                        //Check if a List of valueItems with this valueItem key exists already.
                        foreach (var uiItemList in valueItemsWithHighUpdateRates)
                        {
                            if (listFound) break;
                            foreach (var valItem in uiItemList)
                            {
                                if (!valItem.RealValueItem.Equals(valueItem.RealValueItem)) continue;
                                // The existing member valItem is added again, not valueItem, so
                                // the group grows by a duplicate and valueItem itself is never
                                // stored.
                                uiItemList.Add(valItem);
                                listFound = true;
                                break;
                            }
                        }
                        if (!listFound)
                        {
                            valueItemsWithHighUpdateRates.Add(new List<ValueItem> { valueItem });
                        }
                    }
                }

                foreach (var valueItemList in valueItemsWithHighUpdateRates)
                {
                    var commonKeyOfUiItems = valueItemList.First().RealValueItem;
                   
                    // The count is computed per group but not stored or returned.
                    var subscriberListCounter = 0;
                    var checkedUiItemList = new List<ValueItem>();
                    // Items is the discriminator's live dictionary; changes during this loop end
                    // the whole check through the catch below.
                    foreach (var kvp in ValueItemUpdateDiscriminator.Instance.Items)
                    {
                        //kvp.Value is a list of subscribed valueItems for each subscriber in the subscriberList. 
                        //Iterate over every subscriber in the subscriber-List:
                        foreach (var uiItem in kvp.Value)
                        {
                             
                           
                            //Check whether the current valueItem is equal to the RealValue and check whether the valueItem is
                            //not yet present in the checked valueItemList
                            if (!uiItem.RealValueItem.Equals(commonKeyOfUiItems) || checkedUiItemList.Where(x => x.Equals(uiItem)).ToList().Count != 0) continue;
                            //Add "active" valueItem to valueItemList to keep track of valueItems already checked with update rate higher than 0.5Hz
                            checkedUiItemList.Add(uiItem);
                            subscriberListCounter++;
                        }
                    }
                }

                
            }
            catch (InvalidOperationException)
            {
                // beim enumerieren vom Dictionary ist die Liste verändert worden
            }
        }
    }
}
