/*
 * Defines the configuration model for control states: a signature for controller check methods, a
 * three-valued state, read-only interfaces for a control rule, a named section and the whole
 * configuration, and System.Configuration-backed classes that implement them. ControlElement holds
 * one control's rule, StateSection groups rules in a ControlElementCollection keyed by rule key,
 * and StateSectionCollection keys sections by name. UIPConfigSection exposes the sections as an
 * array through IUIPConfigSection. That interface and IStateSection are what the
 * SerializableUIPConfigSection and SerializableStateSection copy constructors read, so a
 * configuration built from these classes can be turned into the XML-serializable form.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Configuration;

namespace CtrlState
{
    /// <summary>
    /// The delegate used for checking the states of controls. One function of this type has to be implemented on the controller.
    /// The function gets called to check individual controls and returns a boolean value which represents the result of this call.
    /// This value is ANDed with the result of other checking methods.
    /// </summary>
    public delegate bool CheckStateDelegate( Control callingControl );

    /// <summary>
    /// The state of a control: not set, disabled / hidden, or enabled / visible.
    /// </summary>
    public enum TriState
    {
        /// <summary>
        /// None is the default for ControlElement.State and means no explicit state;
        /// ControlStateExtender.SetState returns false for it, so role and method checks decide
        /// instead.
        /// </summary>
        None = 0,
        /// <summary>
        /// False disables the control, or hides it when ChangeVisiblity is set.
        /// </summary>
        False = 1,
        True = 2
    }

    //---------------------------------------------------------------------------
    //----------
    public interface IControlElement
    {
        #region Properties

        /// <summary>
        /// Key names the control a rule applies to and is the lookup key in both
        /// ControlElementCollection and the serializable element dictionary.
        /// </summary>
        string Key
        {
            get;
        }

        TriState State
        {
            get;
        }

        string Roles
        {
            get;
        }
        /// <summary>
        /// Roles split into separate, trimmed names; ControlStateExtender enables the control if
        /// the current principal is in any one of them.
        /// </summary>
        string[] RolesArray
        {
            get;
        }

        string CheckMethod
        {
            get;
        }

        bool ChangeVisiblity
        {
            get;
        }

        string VisibilityMethod
        {
            get;
        }

        #endregion
    }

    /// <summary>
    /// Describes a state about controls enable and visibility
    /// </summary>
    public interface IStateSection
    {
        string Name
        {
            get;
        }

        IControlElement[] ElementsArray
        {
            get;
        }
    }

    /// <summary>
    /// Defines the manual states fro certain user roles
    /// </summary>
    public class ControlElement : ConfigurationElement, IControlElement
    {
        [ConfigurationProperty( "key", DefaultValue = "", IsRequired = true, IsKey = true )]
        public string Key 
        {
            get {
                return ( string )this["key"];
            }
            set {
                this["key"] = value;
            }
        }

        [ConfigurationProperty( "state", DefaultValue = TriState.None, IsRequired = false, IsKey = false )]
        public TriState State 
        {
            get {
                return (TriState)this["state"];
            }
            set {
                this["state"] = value;
            }
        }

        [ConfigurationProperty( "roles", DefaultValue = "", IsRequired = false, IsKey = false )]
        public string Roles
        {
            get
            {
                return ( string )this[ "roles" ];
            }
            set
            {
                this[ "roles" ] = value;
            }
        }

        public string[] RolesArray
        {
            get
            {
                // Splitting on commas keeps empty entries, so "Admin, Users" yields "Admin" and
                // "Users", while an empty Roles yields one empty string.
                string[] _temp = Roles.Split(',');
                string[] _roles = new string[_temp.Length];

                for( int i = 0; i < _temp.Length; i++)
                {
                    // Trim removes the spaces left after commas, so " Users" still matches a role
                    // named "Users".
                    _roles[ i ] = _temp[ i ].Trim();
                }
                return _roles;
            }
        }

        /// <summary>
        /// Holds comma-separated controller method names; each one is called with the control, and
        /// the bool results are ANDed to give the enabled state.
        /// </summary>
        [ConfigurationProperty( "check", DefaultValue = "", IsRequired = false, IsKey = false )]
        public string CheckMethod
        {
            get
            {
                return ( string )this[ "check" ];
            }
            set
            {
                this[ "check" ] = value;
            }
        }

        /// <summary>
        /// When true, Visible is set instead of Enabled for the state, role and check results.
        /// </summary>
        [ConfigurationProperty( "changeVisibility", DefaultValue = "false", IsRequired = false, IsKey = false)]
        public bool ChangeVisiblity 
        {
            get
            {
                return ( bool )this[ "changeVisibility" ];
            }
            set
            {
                this[ "changeVisibility" ] = value;
            }
        }

        /// <summary>
        /// Holds comma-separated controller method names whose ANDed result always sets Visible,
        /// whatever ChangeVisiblity says.
        /// </summary>
        [ConfigurationProperty( "visibility", DefaultValue = "", IsRequired = false, IsKey = false )]
        public string VisibilityMethod
        {
            get
            {
                return ( string )this[ "visibility" ];
            }
            set
            {
                this[ "visibility" ] = value;
            }
        }
    }

    public class ControlElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// Each element read from the collection is created as a ControlElement, so GetElementKey
        /// always gets that type in practice.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new ControlElement();
        }

        /// <summary>
        /// Returns Key so the string indexer can find an element with BaseGet; any other element
        /// type throws.
        /// </summary>
        protected override object GetElementKey( ConfigurationElement element )
        {
            ControlElement tElement = element as ControlElement;
            if ( tElement != null )
            {
                return tElement.Key;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null when no element has the given key.
        /// </summary>
        public ControlElement this[ string index ]
        {
            get
            {
                return BaseGet( index ) as ControlElement;
            }
        }
    }

    public class StateSection : ConfigurationElement, IStateSection
    {
        [ConfigurationProperty( "name", DefaultValue = "", IsRequired = true, IsKey = true )]
        public string Name
        {
            get
            {
                return ( string )this[ "name" ];
            }
            set
            {
                this[ "name" ] = value;
            }
        }

        /// <summary>
        /// Builds a new array on every call by copying the collection's elements in enumeration
        /// order, so changing the array does not change the collection.
        /// </summary>
        public IControlElement[] ElementsArray
        {
            get
            {
                List<IControlElement> list = new List<IControlElement>();
                foreach ( ControlElement element in Elements )
                {
                    list.Add( element );
                }
                return list.ToArray();
            }
        }

        /// <summary>
        /// As the default collection, rule entries sit directly inside the section element, with no
        /// wrapping Elements element.
        /// </summary>
        [ConfigurationProperty( "Elements", IsDefaultCollection = true )]
        public ControlElementCollection Elements
        {
            get
            {
                return this[ "Elements" ] as ControlElementCollection;
            }
            set
            {
                this[ "Elements" ] = value;
            }
        }
    }

    public class StateSectionCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new StateSection();
        }

        /// <summary>
        /// Sections are keyed by Name, the same value ControlStateExtender matches against its
        /// Section property.
        /// </summary>
        protected override object GetElementKey( ConfigurationElement element )
        {
            StateSection tElement = element as StateSection;
            if ( tElement != null )
            {
                return tElement.Name;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null when no section has the given name.
        /// </summary>
        public StateSection this[ string index ]
        {
            get
            {
                return BaseGet( index ) as StateSection;
            }
        }

    }

    public interface IUIPConfigSection
    {
        IStateSection[] StateSectionsArray
        {
            get;
        }
    }

    /// <summary>
    /// Passing true to Obsolete makes every use of this class a compile error, not a warning.
    /// </summary>
    [Obsolete ("Use the SerializableUIPConfigSection", true)]
    public class UIPConfigSection : ConfigurationSection, IUIPConfigSection
    {
        [ConfigurationProperty ( "StateSections", IsDefaultCollection = true )]
        public StateSectionCollection StateSections
        {
            get
            {
                return ( StateSectionCollection )this[ "StateSections" ];
            }
            set
            {
                this[ "StateSections" ] = value;
            }
        }

        /// <summary>
        /// Copies the sections into a fresh array on each call, in enumeration order, for callers
        /// that take only IUIPConfigSection.
        /// </summary>
        public IStateSection[] StateSectionsArray
        {
            get
            {
                List<IStateSection> list = new List<IStateSection>();
                foreach ( StateSection section in StateSections )
                {
                    list.Add( section );
                }
                return list.ToArray();
            }
        }
    }
}
