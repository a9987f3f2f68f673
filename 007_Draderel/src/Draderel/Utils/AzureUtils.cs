/*
 * Uploads a local file to an Azure blob container, creating the container when it is absent and
 * optionally allowing anonymous container-level reads. The convenience method passes the class's
 * fixed account name and key to the general method. Any failure is written to the console and
 * reported as false.
 */
using System;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;
using System.IO;

namespace Draderel.Utils
{
	public class AzureUtils
	{
		const string Marcosstorage1Name = "examplestorageaccount";
		const string Marcosstorage1Key = "<storage-account-key>";

		public static bool UploadFileToMarcosstorage1(string filePath, string container, string targetPath, bool publicAccess = false)
		{
			return UploadFileToBlobStorage(filePath, container, targetPath, Marcosstorage1Name, Marcosstorage1Key, publicAccess);
		}

		public static bool UploadFileToBlobStorage(string filePath, string containerName, string targetPath, string name, string key, bool publicAccess = false)
		{
			var success = false;
			try
			{
				// The appSetting BlobStorageConnectionString (e.g. a local storage emulator) replaces the account when present.
				var connection = System.Configuration.ConfigurationManager.AppSettings["BlobStorageConnectionString"];
				// Without that setting, the account is built from the name and key, with HTTPS
				// endpoints selected by the true flag.
				var blobClient = (connection != null ? CloudStorageAccount.Parse(connection) : new CloudStorageAccount(new StorageCredentials(name, key), true)).CreateCloudBlobClient();
				var container = blobClient.GetContainerReference(containerName);
				container.CreateIfNotExists();
				if(publicAccess)
				{
					container.SetPermissions(new BlobContainerPermissions
					{
						PublicAccess = BlobContainerPublicAccessType.Container
					});
				}
				// The target path becomes the blob name inside the container, and the upload
				// overwrites any existing blob with that name.
				var blobReference = container.GetBlockBlobReference(targetPath);
				using (var fileStream = File.OpenRead(filePath))
				{
					blobReference.UploadFromStream(fileStream);
				}
				success = true;
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			return success;
		}
	}
}
