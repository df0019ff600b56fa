using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using PrilaVia.Utils;
using System.IO;
using System.Xml.Serialization;

namespace CtrlState
{
    /// <summary>
    /// This class enables you to set the enabled state of a control depending on configuration settings in a uiStates.config
    /// resource embedded in the entry assembly. It is possible to disable / enable a control when the user logged in is not
    /// member of a certain role or members of certain roles. Additionally, it is possible to call methods in the controller
    /// to check individual controls.
    /// </summary>
    [ProvideProperty("ControlKey", typeof(object))]
    public class ControlStateExtender : Component, IExtenderProvider
    {
        private const string CONFIG_RESOURCE = "uiStates.config";
        /// <summary>
        /// Static caches are shared by every extender in the process. The configuration is parsed
        /// once per entry assembly, and each method is looked up once per controller type and
        /// method name.
        /// </summary>
        private static readonly Cache configCache = new Cache(typeof (SerializableUIPConfigSection));
        /// <summary>
        /// Refresh only touches controls registered here through SetControlKey; controls that never
        /// got a key are left as they are.
        /// </summary>
        private readonly Dictionary<object, string> ctrlKeys = new Dictionary<object, string>();
        private static readonly Cache methodCache = new Cache(typeof (ControlStateExtender));
        private string section = "form";

        private bool isInitialized; // == false;
        private object controller;
        private Type controllerType;
        private string controllerTypeName;
        private SerializableStateSection stateSection;

        //*************************************************************

        /// <summary>
        /// Gets a method base from the cache or reflect it out of the controller
        /// </summary>
        /// <param name="method">The method identifier to start</param>
        /// <returns>The methodinfo if found</returns>
        private MethodInfo GetMethodInfo( string method )
        {
            // Example key: "MyApp.MainController.CanSave". Qualifying with the controller's full
            // type name keeps same-named methods of different controllers apart in the shared
            // cache.
            string key = controllerTypeName + "." + method;
            if ( methodCache.Contains( key ) )
                return methodCache.Get( key ) as MethodInfo;

            // Only public instance methods are found. Several public overloads with this name make
            // GetMethod throw AmbiguousMatchException.
            MethodInfo info = controllerType.GetMethod( method,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod );

            methodCache.Insert( key, info, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration );

            return info;
        }

        //*************************************************************

        /// <summary>
        /// Returns true if the extendee is a control or a tool strip item
        /// </summary>
        /// <param name="extendee">The extendee</param>
        /// <returns>true if the extendee can be extended</returns>
        public bool CanExtend( object extendee )
        {
            // only system.forms.controls etc is allowed
            return extendee is Control || extendee is ToolStripItem;
        }

        //***********
        /// <summary>
        /// Get the key for this control.
        /// </summary>
        public string GetControlKey( object control )
        {
            // Without a registered key the control's Name is returned; Refresh never uses this
            // fallback.
            if ( !ctrlKeys.ContainsKey( control ) )
            {
                return control is Control ? ( (control as Control).Name )
                    : ( control is ToolStripItem ? ( control as ToolStripItem ).Name
                    : "unkown" );
            }

            return ctrlKeys[ control ];
        }

        //***********
        public void SetControlKey( object control, string key )
        {
            // One key per control; a second call replaces the first.
            if ( ctrlKeys.ContainsKey( control ) )
                ctrlKeys.Remove( control );

            ctrlKeys.Add( control, key );
        }

        //***********
        /// <summary>
        /// The section of the configuration to be used to this controller.
        /// Defaults to "form"
        /// </summary>
        public string Section
        {
            get { return section; }
            set { section = value; }
        }

        //***********

        public void Initialize(object controllerParam) 
        {
            // In the designer nothing is loaded and isInitialized stays false, so a later call at
            // run time still initializes.
            if (DesignMode)
                return;

            // Initialization runs at most once per extender; a controller passed in a later call
            // is ignored.
            if ( isInitialized )
                return;

            try 
            {
                this.controller = controllerParam;
                controllerType = controller.GetType();
                controllerTypeName = controllerType.FullName;

                //get assembly for configuration, that is the top most parent
                Assembly asm = Assembly.GetEntryAssembly();

                SerializableUIPConfigSection configuration;
                if (configCache.Contains(asm.FullName))
                {
                    configuration = (SerializableUIPConfigSection)configCache.Get(asm.FullName);
                }
                else
                {
                    string[] resources = asm.GetManifestResourceNames();
                    List<string> listResources = new List<string>( resources );
                    // Find returns the first name in manifest order that contains
                    // "uiStates.config", or null when none does.
                    string resourceName = listResources.Find( delegate( string match )
                    {
                        return match.Contains( CONFIG_RESOURCE );
                    } );

                    XmlSerializer serializer = new XmlSerializer(typeof(SerializableUIPConfigSection));
                    Stream stream = string.IsNullOrEmpty(resourceName) ? null : asm.GetManifestResourceStream(resourceName);
                    // Without the resource an empty configuration is used. Its StateHash stays
                    // null, so stateSection stays null and Refresh does nothing.
                    if (stream != null)
                        using (stream)
                            configuration = (SerializableUIPConfigSection)serializer.Deserialize(stream);
                    else
                        configuration = new SerializableUIPConfigSection();

                    configCache.Insert(asm.FullName, configuration, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration);
                }

                // If Section names no section in the configuration, stateSection stays null.
                if (configuration.StateHash != null)
                    configuration.StateHash.TryGetValue(Section, out stateSection);
            }
            finally 
            {
                // isInitialized is set in finally, so a failed resource load or deserialization
                // still blocks every later Initialize and Refresh. The exception still propagates,
                // so the Refresh call below is not reached.
                isInitialized = true;
            }

            Refresh();
        }

        //***********
        /// <summary>
        /// Refresh the states of all controls
        /// </summary>
        public void Refresh()
        {
            if ( !isInitialized )
                return;

            if ( stateSection == null )
                return;

            // Per control the order is fixed. An explicit state wins and ends the checks.
            // Otherwise roles come first, then the check methods, then the visibility methods. A
            // later step overwrites an earlier one when both set the same property.
            foreach ( KeyValuePair<object, string> pair in ctrlKeys )
            {
                if ( !string.IsNullOrEmpty( pair.Value ) )
                {
                    SerializableControlElement element; 
                    stateSection.ElementHash.TryGetValue(pair.Value, out element);
                    if ( element != null )
                    {
                        // if a state in the config is explicitly set, use it
                        if ( !SetState( pair, element.State, element.ChangeVisiblity ) )
                        {
                            // disable if not member in one of these roles
                            if ( !String.IsNullOrEmpty( element.Roles ) )
                            {
                                bool found = false;
                                foreach ( string role in element.RolesArray )
                                {
                                    if ( Thread.CurrentPrincipal.IsInRole( role ) )
                                    {
                                        found = true;
                                        EnableCtrl( pair.Key, element.ChangeVisiblity );
                                        break;
                                    }
                                }

                                // With no matching role the control is disabled or hidden and the
                                // check and visibility methods are skipped, so they never run for
                                // users outside the roles.
                                if ( !found )
                                {
                                    DisableCtrl( pair.Key, element.ChangeVisiblity );
                                    continue;
                                }
                            }

                            // The one-element argument array is reused; ExecuteMethods overwrites
                            // its slot with the current control before each call.
                            object[] invokeParams = new object[ 1 ];

                            // check querymethod for this control
                            if ( !string.IsNullOrEmpty( element.CheckMethod ) )
                            {
                                string[] methods = element.CheckMethod.Split( ',' );
                                bool success = ExecuteMethods( pair, methods, invokeParams );

                                // With changeVisibility the check result drives Visible, so a
                                // visibility method below can override it.
                                SetState( pair, success ? TriState.True : TriState.False, element.ChangeVisiblity );
                            }

                            // check query for invisibility of this control
                            if ( !string.IsNullOrEmpty( element.VisibilityMethod ) )
                            {
                                string[] methods = element.VisibilityMethod.Split( ',' );
                                bool success = ExecuteMethods( pair, methods, invokeParams );

                                // always change visibility in this check
                                SetState( pair, success ? TriState.True : TriState.False, true );
                            }
                        }

                    }
                }
            }
        }

        //***********
        private bool ExecuteMethods( KeyValuePair<object, string> ctrl, string[] methods, object[] parameter )
        {
            // Every listed method is called, because &= does not short-circuit. Example: "CanEdit,
            // IsDirty" returning true and false yields false, and IsDirty is still invoked. Each
            // method must take one parameter that accepts the control and must return bool, or
            // Invoke or the cast throws.
            bool ok = true;

            foreach ( string methodName in methods )
            {
                MethodInfo method = GetMethodInfo( methodName.Trim() );
                // A name in the configuration that the controller does not have surfaces here as
                // an exception out of Refresh.
                if ( method == null )
                    throw new MethodAccessException( "Could not access method " + methodName.Trim() );

                parameter[ 0 ] = ctrl.Key;
                ok &= (bool)method.Invoke( controller, parameter );
            }

            return ok;
        }

        //***********

        /// <summary>
        /// Sets the state of a control
        /// </summary>
        /// <param name="control">The control to change the state for</param>
        /// <param name="state">The new state of the control</param>
        /// <param name="changeVisibility">if true, the controls visibility gets changed (if possible for this control), else the Enabled property os
        /// changed</param>
        /// <returns></returns>
        private bool SetState( KeyValuePair<object, string> control, TriState state, bool changeVisibility )
        {
            // None means the configuration sets no state. Returning false lets Refresh go on to
            // roles and methods.
            if ( state == TriState.None )
                return false;

            if ( state == TriState.True )
                EnableCtrl( control.Key, changeVisibility );
            else
                DisableCtrl( control.Key, changeVisibility );

            return true;
        }

        //***********
        /// <summary>
        /// Enables a control and sets its visibility to true if desired.
        /// </summary>
        /// <param name="control">Teh control to be enabled</param>
        /// <param name="changeVisiblity">If true, the controls visibility is changed, else its Enabled field</param>
        public void EnableCtrl(object control, bool changeVisiblity)
        {
            // An object that is neither a Control nor a ToolStripItem is left unchanged.
            Control winCtrl = control as Control;
            ToolStripItem stripItem = control as ToolStripItem;

            if ( changeVisiblity )
            {
                if ( winCtrl != null ) 
                    winCtrl.Visible = true;

                if ( stripItem != null ) 
                    stripItem.Visible = true;
            }
            else
            {
                if ( winCtrl != null )
                    winCtrl.Enabled = true;

                if ( stripItem != null )
                    stripItem.Enabled = true;
            }
        }

        //***********
        /// <summary>
        /// Disables a control and sets its visibility to false if desired.
        /// </summary>
        /// <param name="control">The control to be disabled</param>
        /// <param name="changeVisiblity">If true, the controls visibility is changed, else its Enabled field</param>
        public void DisableCtrl(object control, bool changeVisiblity)
        {
            Control winCtrl = control as Control;
            ToolStripItem stripItem = control as ToolStripItem;

            if ( changeVisiblity )
            {
                if ( winCtrl != null ) 
                    winCtrl.Visible = false;

                if (stripItem != null) 
                    stripItem.Visible = false;
            }
            else
            {
                if ( winCtrl != null )
                    winCtrl.Enabled = false;

                if ( stripItem != null )
                    stripItem.Enabled = false;
            }
        }
    }
}
