/*
 * Declares the settings service. Client and watcher settings are loaded and saved per user id,
 * profile and project settings per connection, and tips are shown or hidden per user by name. Each
 * Save method returns settings of the kind it was given.
 */
using System;

using TellaLin.Dao;
using TellaLin.Dao.Settings;
using TellaLin.Interfaces.Core;

namespace TellaLin.Interfaces.ConfigurationProvider {
	public interface IConfigurationProvider : ITellaLinService {
		ITpClientSettings LoadTpClientSettings(ITellaLinConnection connection, Guid userId);
		ITpClientSettings SaveTpClientSettings(ITellaLinConnection connection, Guid userId, ITpClientSettings settings);
		ITpWatcherSettings LoadTpWatcherSettings(ITellaLinConnection connection, Guid userId);
		ITpWatcherSettings SaveTpWatcherSettings(ITellaLinConnection connection, Guid userId, ITpWatcherSettings settings);
		ITpProfileSettings LoadTpProfileSettings(ITellaLinConnection connection);
		ITpProfileSettings SaveTpProfileSettings(ITellaLinConnection connection, ITpProfileSettings settings);
		ITpProjectSettings LoadTpProjectSettings(ITellaLinConnection connection);
		ITpProjectSettings SaveTpProjectSettings(ITellaLinConnection connection, ITpProjectSettings settings);
		bool IsTipAllowedToShow(ITellaLinConnection connection, Guid userId, string tipName);
		void HideTip(ITellaLinConnection connection, Guid userId, string tipName);
		/// <summary>
		/// The two default methods take neither a connection nor a user.
		/// </summary>
		ITpWatcherSettings DefaultTpWatcherSettings();
		ITpClientSettings DefaultTpClientSettings();
	}
}
