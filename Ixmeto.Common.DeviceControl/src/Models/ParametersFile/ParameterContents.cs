/*
 * An observable list of parameter entries that also keeps Groups, the distinct group names of the
 * entries added so far. Every add goes through OnCollectionChanged, which appends any group name
 * not yet present. Every change to Groups is re-raised as a PropertyChanged for "Groups" so
 * bindings refresh. Removing entries leaves their group names in Groups.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
  public class ParameterContents : ObservableCollection<ParameterContent>
  {
    public ParameterContents(IEnumerable<ParameterContent> content = null)
    {
      Groups = new ObservableCollection<string>();
      // Subscribed before any item is added, so groups found while filling the list also raise the
      // Groups notification.
      Groups.CollectionChanged += OnGroupsCollectionChanged;

      if (content != null)
      {
        IList<ParameterContent> contentList = content as IList<ParameterContent> ?? content.ToList();
        if (contentList.Any())
        {
          foreach (ParameterContent item in contentList)
          {
            Add(item);
          }

          foreach (string uniqueGroupName in contentList.Select(c => c.Group).Distinct().ToList())
          {
            AddGroup(uniqueGroupName);
          }
        }
      }
    }

    public ObservableCollection<string> Groups { get; set; }

    private void OnGroupsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      OnPropertyChanged(new PropertyChangedEventArgs("Groups"));
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      base.OnCollectionChanged(e);

      if (e.NewItems != null)
      {
        foreach (ParameterContent item in e.NewItems.OfType<ParameterContent>())
        {
          if (!Groups.Contains(item.Group))
          {
            Groups.Add(item.Group);
          }
        }
      }
    }

    /// <summary>
    /// Adds a group that has no entries yet; a duplicate name is ignored.
    /// </summary>
    public void AddGroup(string group)
    {
      if (!Groups.Contains(group))
      {
        Groups.Add(group);
      }
    }
  }
}
