/*
 * Supplies a device token cached in a static field. On first use it reads the backup copy; if that
 * is empty it hashes the device unique identifier between fixed salts with SHA1 and writes the
 * result to both backup and regular storage. Otherwise it compares the backup with the regular
 * file: a differing non-empty regular value wins and overwrites the backup, and an empty one is
 * refilled from the backup. loginDevice returns the raw identifier.
 */
using UnityEngine;

public static class DeviceHandler
{
	public static string device { get { return get(); } }

	public static string loginDevice { get { return SystemInfo.deviceUniqueIdentifier; } }
	
	private static string _token = string.Empty;

	private static string get()
	{
		if ( string.IsNullOrEmpty( _token ) )
		{
			_token = FileManager.ReadBackup( FileName.Device );
			if ( string.IsNullOrEmpty( _token ) )
			{
				_token = generate_device_string();

				FileManager.WriteBackup( FileName.Device , _token );
				FileManager.Write( FileName.Device , _token );
			}
			else
			{
				string tempToken = FileManager.Read( FileName.Device );
				if( _token != tempToken )
				{
					Debug.LogError( "DeviceHandler Get: stored token differs from TEMP" );
					if( !string.IsNullOrEmpty( tempToken ) )
					{
						_token = tempToken;
						FileManager.WriteBackup( FileName.Device , _token );
					}
					else
					{
						FileManager.Write( FileName.Device , _token );
					}
				}
			}
		}
		
		return _token;
	}
	
	private static string generate_device_string()
	{
		return Encryptor.SHA1( "YOUR_SALT_PREFIX" + SystemInfo.deviceUniqueIdentifier + "YOUR_SALT_SUFFIX" );
	}
}
