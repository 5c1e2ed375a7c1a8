/*
 * Holds one setting for a WPF view: its display name and description come from a resource table,
 * and it keeps a string Value and tracks whether that value is default or differs from
 * CurrentValue. Subclasses fill in behaviour by overriding ConvertedValue, the empty Validate,
 * Apply, Reset and Load hooks, and CreateTemplate, which returns null here. Of the public
 * properties, only Value and ConvertedValue lack XmlIgnore, so only they are left to
 * XmlSerializer. IsDefault, IsModified and ConvertedValue raise PropertyChanged so bound controls
 * can follow them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

namespace branolix.RenmeRen.Lockdown
{
    public class Tweak : INotifyPropertyChanged
    {
        private bool isModified;
        private bool isDefault;
        private string name;
        private string description;
        private string defaultValue;
        private string value;
        private string group;
        private TweakMenu menu;
        private TweakType type;
        private bool isUserSpecific;
        private bool convertedValueSpecified;
        private object currentValue;

        public Tweak()
            : base()
        {
            // GetType() gives the runtime subclass, so a subclass named Foo reads the keys
            // "Foo.Name" and "Foo.Description" from the Labels resources.
            var resources = new System.Resources.ResourceManager("branolix.RenmeRen.Lockdown.Labels", GetType().Assembly);
            Name = resources.GetString(string.Format("{0}.Name", GetType().Name));
            Description = resources.GetString(string.Format("{0}.Description", GetType().Name));

            // A new tweak counts as default until a value is assigned through ConvertedValue.
            IsDefault = true;
            IsUserSpecific = true;
        }

        [XmlIgnore]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        [XmlIgnore]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        [XmlIgnore]
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }

        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        [XmlIgnore]
        public string Group
        {
            get
            {
                return group;
            }
            set
            {
                group = value;
            }
        }

        [XmlIgnore]
        public TweakMenu Menu
        {
            get
            {
                return menu;
            }
            set
            {
                menu = value;
            }
        }

        [XmlIgnore]
        public TweakType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        [XmlIgnore]
        public bool IsUserSpecific
        {
            get
            {
                return isUserSpecific;
            }
            set
            {
                isUserSpecific = value;
            }
        }

        [XmlIgnore]
        public bool IsModified
        {
            get
            {
                return isModified;
            }
            set
            {
                // The event is raised only on a real change, so setting the same value twice
                // notifies once.
                if (value != this.isModified)
                {
                    this.isModified = value;
                    RaisePropertyChanged("IsModified");
                }
            }
        }

        [XmlIgnore]
        public bool IsDefault
        {
            get
            {
                return isDefault;
            }
            set
            {
                // Same guard as IsModified: the event fires only when the flag flips.
                if (value != this.isDefault)
                {
                    this.isDefault = value;
                    RaisePropertyChanged("IsDefault");
                }
            }
        }

        public virtual object ConvertedValue
        {
            // With no stored Value the getter falls back to CurrentValue. For example, Value null
            // and CurrentValue "1" returns "1".
            get { return Value ?? CurrentValue; }
            set
            {
                // Value is always a serialized string
                Value = value as string;
                // A non-string input becomes null through the cast, so it is treated like an empty
                // string and marks the tweak as default.
                IsDefault = string.IsNullOrEmpty(Value);
                // Both sides compare as strings, so a CurrentValue that is not a string reads as
                // null. Assigning "0" against an int 0 therefore counts as modified, and so does
                // "" against a null CurrentValue.
                IsModified = (value as string) != (CurrentValue as string);
                RaisePropertyChanged("ConvertedValue");
            }
        }

        /// <summary>
        /// XmlSerializer reads a property named like this one, ending in Specified, to decide
        /// whether to write ConvertedValue. It starts false, so ConvertedValue is left out of the
        /// output until this is set.
        /// </summary>
        [XmlIgnore]
        public bool ConvertedValueSpecified
        {
            get { return convertedValueSpecified; }
            set { convertedValueSpecified = value; }
        }

        [XmlIgnore]
        public object CurrentValue
        {
            get
            {
                return currentValue;
            }
            set
            {
                currentValue = value;
            }
        }

        /// <summary>
        /// The base hooks do nothing; each subclass supplies its own validate, apply, reset and
        /// load behaviour.
        /// </summary>
        public virtual void ValidateValue(string s)
        {
            ;
        }

        public virtual void ApplyValue(string s)
        {
            ;
        }

        public virtual void ResetValue()
        {
            ;
        }

        public virtual void LoadValue(string s)
        {
        }

        /// <summary>
        /// Returning null leaves the subclass to provide any editing template.
        /// </summary>
        public virtual DataTemplate CreateTemplate()
        {
            return null;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string name)
        {
            // Copying the delegate first means a handler removed after the null check cannot turn
            // the call into a null invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
