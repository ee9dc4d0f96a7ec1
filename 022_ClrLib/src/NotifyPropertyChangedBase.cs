/*
 * Base for INotifyPropertyChanged classes. CheckPropertyChanged writes the new value into the
 * caller's backing field and raises PropertyChanged only when the value has changed, and it
 * returns whether it did.
 */
using System.ComponentModel;

public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected bool CheckPropertyChanged<T>(string propertyName, ref T oldValue, ref T newValue)
    {
        if (oldValue == null && newValue == null)
        {
            return false;
        }

        // Null replaced by a value counts as a change. Otherwise the values are compared with
        // oldValue's Equals.
        if (oldValue == null && newValue != null || !oldValue.Equals(newValue))
        {
            oldValue = newValue;
            FirePropertyChanged(propertyName);
            return true;
        }
        return false;
    }

    protected void FirePropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
