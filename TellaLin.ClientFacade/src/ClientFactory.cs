/*
 * Supplies client-side service objects by name from a Spring.NET XML object factory built from
 * clientFactory.config. A single static SpringInside instance creates that factory once, during
 * ClientFactory's static initialization, and looks for the config beside the assembly, or one
 * folder up when the assembly sits in a "bin" folder. Each public property asks it for a fixed
 * object name and casts the result to its interface.
 */
using System;
using System.IO;
using Spring.Core.IO;
using Spring.Objects.Factory;
using Spring.Objects.Factory.Xml;
using TellaLin.ClientInterfaces.ConfigurationProvider;
using TellaLin.ClientInterfaces.ExportService;
using TellaLin.ClientInterfaces.HolidayService;
using TellaLin.ClientInterfaces.LocalizationProvider;
using TellaLin.ClientInterfaces.ReportService;
using TellaLin.ClientInterfaces.WebUpdateService;
using static TellaLin.Facade.Factory;

namespace TellaLin.ClientFacade {
    public class ClientFactory {
        private static readonly SpringInside factory = new SpringInside();

        private class SpringInside {
            private readonly IObjectFactory factory;

            public SpringInside() {
                // StartUpPath comes from GetDirectoryName and has no trailing separator, so the
                // backslash is added here.
                IResource objectDefinitions = new FileSystemResource(StartUpPath + "\\clientFactory.config");
                factory = new XmlObjectFactory(objectDefinitions);
            }

            public object Get(string name) {
                try {
                    // Lookup failures are logged with this class's type, then rethrown unchanged
                    // so callers still see the original exception and stack trace.
                    return factory.GetObject(name);
                }
                catch (Exception ex) {
                    TechLogService.LogException(GetType(), ex);
                    throw;
                }
            }

            private string StartUpPath {
                get {
                    // CodeBase is a URI string, so it is parsed as a Uri to get a file-system path
                    // first.
                    string startupPath = Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath);

                    // Example: "C:\app\bin" loses its last four characters, "\bin", and becomes
                    // "C:\app".
                    if (startupPath.EndsWith(@"\bin")) {
                        startupPath = startupPath.Substring(0, startupPath.Length - 4);
                    }

                    Uri path = new Uri(startupPath);
                    return path.LocalPath;
                }
            }
        }

        public static ITpClientGuiProvider TpClientGuiProvider {
            // If the config maps this name to an object of another type, the cast throws
            // InvalidCastException.
            get { return (ITpClientGuiProvider) factory.Get("TpClientGuiProvider"); }
        }

        public static ITimeEntryExportService TimeEntryExportService {
            get { return (ITimeEntryExportService) factory.Get("TimeEntryExportService"); }
        }

        public static IUserExportService UserExportService {
            get { return (IUserExportService) factory.Get("UserExportService"); }
        }

        public static IClientHolidayService ClientHolidayService {
            get { return (IClientHolidayService) factory.Get("ClientHolidayService"); }
        }

        public static IWebUpdateService WebUpdateService {
            get { return (IWebUpdateService) factory.Get("WebUpdateService"); }
        }

        public static ILocalizationProvider LocalizationProvider {
            get { return (ILocalizationProvider) factory.Get("LocalizationProvider"); }
        }

        public static IReportService ReportService {
            get { return (IReportService) factory.Get("ReportService"); }
        }
    }
}
