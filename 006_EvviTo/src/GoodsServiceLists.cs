/*
 * Three data classes for binding, each with an integer Id marked as key and string properties.
 * Every setter compares the new value with the stored one and raises PropertyChanged only on a
 * real change, so bound WPF views refresh exactly when a field is edited. The classes hold HSN
 * goods with their chapter, goods chapters with their products, and service groups with their
 * descriptions. Nothing here reads or writes the database.
 */
using System;
using System.ComponentModel;

namespace EvviTo
{
    /// <summary>
    /// Goods by HSN code with their chapter (table hsncodedescs); looked up by code, description or chapter.
    /// </summary>
    public class HSNCodeDesc : INotifyPropertyChanged
    {
        private int _Id;
        /// <summary>
        /// The data-annotation Key attribute marks Id as the row's primary key for mapping.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Compared first so assigning the same number raises no event and causes no
                // rebinding.
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        private string _HSNCode;
        public string HSNCode
        {
            get
            {
                return _HSNCode;
            }
            set
            {
                // The static string.Equals is ordinal and null-safe. Setting null over null, or
                // the same text again, raises nothing.
                if ((string.Equals(this._HSNCode, value) != true))
                {
                    this._HSNCode = value;
                    this.OnPropertyChanged("HSNCode");
                }
            }
        }
        private string _GoodsDesc;
        public string GoodsDesc
        {
            get
            {
                return _GoodsDesc;
            }
            set
            {
                if ((string.Equals(this._GoodsDesc, value) != true))
                {
                    this._GoodsDesc = value;
                    this.OnPropertyChanged("GoodsDesc");
                }
            }
        }
        private string _Chapter;
        public string Chapter
        {
            get
            {
                return _Chapter;
            }
            set
            {
                if ((string.Equals(this._Chapter, value) != true))
                {
                    this._Chapter = value;
                    this.OnPropertyChanged("Chapter");
                }
            }
        }
        #region INotifyPropertyChanged Members

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field, so
        /// serializing the object leaves out its subscribers.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so a subclass can act on or redirect each change notification.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call can't make the call hit null.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// The chapters of the goods list (table goodschapterlists): chapter number and the products it covers.
    /// </summary>
    public class GoodsChapterList : INotifyPropertyChanged
    {
        private int _Id;
        /// <summary>
        /// Same key rule as HSNCodeDesc.Id.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        private string _Chapter;
        public string Chapter
        {
            get
            {
                return _Chapter;
            }
            set
            {
                // Chapter is text, so leading zeros are kept. Equality is ordinal and
                // case-sensitive.
                if ((string.Equals(this._Chapter, value) != true))
                {
                    this._Chapter = value;
                    this.OnPropertyChanged("Chapter");
                }
            }
        }
        private string _Product;
        public string Product
        {
            get
            {
                return _Product;
            }
            set
            {
                if ((string.Equals(this._Product, value) != true))
                {
                    this._Product = value;
                    this.OnPropertyChanged("Product");
                }
            }
        }
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Same serialization rule as in HSNCodeDesc: subscribers are excluded.
        /// </summary>
        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    /// <summary>
    /// The groups of the services list (table servicegrouplists): group number and its description.
    /// </summary>
    public class ServiceGroupList : INotifyPropertyChanged
    {
        private int _Id;
        /// <summary>
        /// Same key rule as the other two classes.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }
        private string _Group;
        public string Group
        {
            get
            {
                return _Group;
            }
            set
            {
                // Group is stored as text, so equal-looking values that differ in case or spacing
                // still raise a change.
                if ((string.Equals(this._Group, value) != true))
                {
                    this._Group = value;
                    this.OnPropertyChanged("Group");
                }
            }
        }
        private string _ServiceDesc;
        public string ServiceDesc
        {
            get
            {
                return _ServiceDesc;
            }
            set
            {
                if ((string.Equals(this._ServiceDesc, value) != true))
                {
                    this._ServiceDesc = value;
                    this.OnPropertyChanged("ServiceDesc");
                }
            }
        }
        #region INotifyPropertyChanged Members

        [field: NonSerializedAttribute()]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The same local-copy pattern guards the call against a handler removed at the same
            // moment.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if ((handler != null))
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
