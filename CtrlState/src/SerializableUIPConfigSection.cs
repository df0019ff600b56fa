using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CtrlState
{
    /// <summary>
    /// Describes a state about controls enable and visibility
    /// </summary>
    [Serializable]
    [XmlType("uipConfig")]
    public class SerializableUIPConfigSection : IUIPConfigSection
    {
        //****************************************
        // Constructors
        //****************************************

        public SerializableUIPConfigSection( )
        {
        }

        /// <summary>
        /// Converts any IUIPConfigSection into this serializable form by copying every section; the
        /// source array must not be null.
        /// </summary>
        public SerializableUIPConfigSection( IUIPConfigSection section )
        {
            SerializableStateSection[ ] tempList = new SerializableStateSection[ section.StateSectionsArray.Length ];

            for ( int i = 0; i < section.StateSectionsArray.Length; i++ )
            {
                tempList[ i ] = new SerializableStateSection( section.StateSectionsArray[ i ] );
            }

            StateSectionsList = tempList;
        }

        //****************************************
        // Serialization properties
        //****************************************

        [XmlIgnore]
        IStateSection[ ] IUIPConfigSection.StateSectionsArray
        {
            get
            {
                // Returns the stored array itself, not a copy.
                return stateSectionsList;
            }
        }

        private SerializableStateSection[]  stateSectionsList;
        private Dictionary<string, SerializableStateSection> stateHash;
        /// <summary>
        /// Stores the serializable collection of <see cref="StateSection"/>s.
        /// </summary>
        [XmlArray("StateSections")]
        public SerializableStateSection[ ] StateSectionsList
        {
            get
            {
                return stateSectionsList;
            }
            set
            {
                stateSectionsList = value;
                // The lookup is rebuilt on every assignment. XmlSerializer assigns an array
                // property once with the complete array, so StateHash matches the XML after
                // deserialization. The array must not be null. Duplicate or null section names
                // make Dictionary.Add throw.
                stateHash = new Dictionary<string, SerializableStateSection>( stateSectionsList.Length );
                foreach( SerializableStateSection section in stateSectionsList)
                {
                    StateHash.Add(section.Name, section);
                }
            }
        }

        /// <summary>
        /// Null until StateSectionsList has been assigned, which is why Initialize checks it.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, SerializableStateSection> StateHash
        {
            get { return stateHash; }
        }     
    }

    [Serializable]
    [XmlType("section")]
    public class SerializableStateSection : IStateSection
    {
        //****************************************
        // Constructors
        //****************************************

        public SerializableStateSection( )
        {
        }

        /// <summary>
        /// Copies each element into a new SerializableControlElement, so the lookup is built
        /// through ElementsList as after deserialization.
        /// </summary>
        public SerializableStateSection( IStateSection section )
        {
            name = section.Name;

            SerializableControlElement[] tempList = new SerializableControlElement[section.ElementsArray.Length];

            for( int i = 0; i < section.ElementsArray.Length; i++)
            {
                tempList[ i ] = new SerializableControlElement( section.ElementsArray[i] );
            }

            ElementsList = tempList;
        }

        //****************************************
        // Serialization properties
        //****************************************

        private string name;
        /// <summary>
        /// Gets or sets the name of the section.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlIgnore]
        IControlElement[] IStateSection.ElementsArray
        {
            get{ return elementsList;}
        }

        private SerializableControlElement[] elementsList;
        private Dictionary<string, SerializableControlElement> elementHash;
        [XmlArray("Elements")]
        public SerializableControlElement[] ElementsList
        {
            get
            {
                return elementsList;
            }
            set
            {
                elementsList = value;
                // Same rules as for sections: keys must be unique and non-null. Refresh looks
                // elements up by this key, so it must equal the value given to SetControlKey.
                elementHash = new Dictionary<string, SerializableControlElement>( elementsList.Length );
                foreach ( SerializableControlElement element in elementsList )
                {
                    ElementHash.Add( element.Key, element );
                }
            }
        }

        /// <summary>
        /// Null until ElementsList has been assigned, so a section read from XML without an
        /// Elements array leaves it null.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, SerializableControlElement> ElementHash
        {
            get { return elementHash; }
        }
    }

    /// <summary>
    /// Defines the manual states fro certain user roles
    /// </summary>
    [Serializable]
    [XmlType("add")]
    public class SerializableControlElement : IControlElement
    {
        //****************************************
        // Constructors
        //****************************************

        public SerializableControlElement( )
        {
        }

        public SerializableControlElement( IControlElement element )
        {
            key = element.Key;
            state = element.State;
            roles = element.Roles;
            checkMethod = element.CheckMethod;
            changeVisiblity = element.ChangeVisiblity;
            visibilityMethod = element.VisibilityMethod;
        }

        //****************************************
        // Serialization properties
        //****************************************

        private string key;
        /// <summary>
        /// Gets or sets a unique key for this Element.
        /// </summary>
        /// <value>The Key.</value>
        [DefaultValue("")]
        [XmlAttribute("key")]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Starts at None to match DefaultValue. XmlSerializer leaves it unchanged when the
        /// attribute is missing, and omits the attribute when writing while it equals None. In XML
        /// the enum is written by name: "None", "False" or "True".
        /// </summary>
        private TriState state = TriState.None;
        /// <summary>
        /// Gets or sets if the control is disabled or hidden.
        /// </summary>
        /// <value>The state</value>
        [XmlAttribute("state")]
        [DefaultValue( TriState.None)]
        public TriState State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }

        private string roles;
        /// <summary>
        /// Gets or sets a list of roles that are allowed to enable this control.
        /// These roles must not all be set if a <see cref="CheckStateDelegate">checkdelegate</see> is defined (or visa-versa).
        /// </summary>
        /// <value>The roles.</value>
        [XmlAttribute("roles")]
        [DefaultValue("")]
        public string Roles
        {
            get
            {
                return roles;
            }
            set
            {
                roles = value;
            }
        }

        [XmlIgnore]
        public string[] RolesArray
        {
            get
            {
                // Splits on commas and trims each entry: "Admin, Sales" gives "Admin" and "Sales".
                // Empty entries are kept, so "Admin,,Sales" yields an empty role name. Roles must
                // not be null here; Refresh only reads this after checking Roles with
                // IsNullOrEmpty.
                string[] _temp = Roles.Split( ',' );
                string[] _roles = new string[ _temp.Length ];

                for ( int i = 0; i < _temp.Length; i++ )
                {
                    _roles[ i ] = _temp[ i ].Trim();
                }
                return _roles;
            }
        }

        private string checkMethod;
        /// <summary>
        /// Gets or sets the methods implemented on the controller which need to be called to perform 
        /// a check for this control.
        /// </summary>
        /// <value>The checkmethod.</value>
        [XmlAttribute("check")]
        [DefaultValue("")]
        public string CheckMethod
        {
            get
            {
                return checkMethod;
            }
            set
            {
                checkMethod = value;
            }
        }

        /// <summary>
        /// Also decides whether check method results change Visible or Enabled; visibility method
        /// results always change Visible.
        /// </summary>
        private bool changeVisiblity = false;
        /// <summary>
        /// If true, the 'Visible' property of the control is set instead of the 'Enabled' property.
        /// </summary>
        /// <value>if true, Visible property is changed, else Enbaled</value>
        [DefaultValue(false)]
        [XmlAttribute( "changeVisibility" )]
        public bool ChangeVisiblity
        {
            get {
                return changeVisiblity;
            }
            set {
                changeVisiblity = value;
            }
        }

        private string visibilityMethod;
        /// <summary>
        /// Gets or sets a delegate method that sets the visible state for the control, depending on custom code.
        /// </summary>
        [XmlAttribute("visibility")]
        [DefaultValue("")]
        public string VisibilityMethod
        {
            get
            {
                return visibilityMethod;
            }
            set
            {
                visibilityMethod = value;
            }
        }
    }
}
