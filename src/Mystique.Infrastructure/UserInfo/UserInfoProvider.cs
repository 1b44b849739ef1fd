/*
 * Persists the signed-in user's profile as JSON in the program-data folder and keeps runtime
 * traffic-quota state. Saving downloads the profile photo next to the JSON and embeds it as
 * base64; loading returns null when no data was ever written. Erasing removes the JSON and every
 * photo file. The traffic-exceeded flag raises its event only when it changes from false to true.
 */
using Mystique.Infrastructure.ApplicationInfo;
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace Mystique.Infrastructure.UserInfo
{
    public class UserInfoProvider : IUserInfoProvider
    {
        /// <summary>
        /// EmitTypeInformation.Never keeps type hints out of the JSON, so the file holds only the
        /// contract's named fields.
        /// </summary>
        private readonly DataContractJsonSerializer fileSerializer
            = new DataContractJsonSerializer(typeof(UserInformation),
                                             new DataContractJsonSerializerSettings
                                             {
                                                 EmitTypeInformation = System.Runtime.Serialization.EmitTypeInformation.Never
                                             });

        public UserInfoProvider()
        {
        }

        /// <summary>
        /// All instances share these paths, which are computed once from the application data
        /// folder.
        /// </summary>
        static UserInfoProvider()
        {
            KeepingPath = ApplicationInfoHelper.AppProgramDataPath;
            KeepingUserInfoPath = Path.Combine(KeepingPath, "userInfo");
            KeepingUserPhotoPath = Path.Combine(KeepingPath, "userPhoto");
        }

        private static string KeepingPath { get; }

        private static string KeepingUserInfoPath { get; }

        private static string KeepingUserPhotoPath { get; }

        public async Task SaveUserInfoToFile(UserInformation userInformation)
        {
            if (userInformation == null)
            {
                return;
            }

            if (userInformation.PhotoUri != null)
            {
                // The extension is taken from the URI text; for example, a URI ending in
                // "avatar.jpg" saves the photo as "userPhoto.jpg". A URI without an extension
                // gives a file named just "userPhoto".
                var photoPath = KeepingUserPhotoPath + Path.GetExtension(userInformation.PhotoUri.ToString());
                using (var client = new WebClient())
                {
                    await client.DownloadFileTaskAsync(userInformation.PhotoUri, photoPath).ConfigureAwait(false);
                }

                // The photo bytes are embedded in the JSON, so a later load does not need the
                // downloaded file.
                userInformation.PhotoBase64 = Convert.ToBase64String(File.ReadAllBytes(photoPath));
            }

            using (var stream = new MemoryStream())
            {
                this.fileSerializer.WriteObject(stream, userInformation);
                var buffer = stream.ToArray();
                // FileMode.Create truncates any earlier file, so a shorter profile leaves no
                // trailing bytes from the previous one.
                using (var fs = new FileStream(KeepingUserInfoPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    fs.Write(buffer, 0, buffer.Length);
                }
            }
        }

        public Task SaveUserInfoToFileAsync(UserInformation userInformation)
        {
            // Task.Run unwraps the Task returned by the lambda, so the returned task completes
            // only after the download and the write finish.
            return Task.Run(() => this.SaveUserInfoToFile(userInformation));
        }

        public UserInformation GetUserInfoFromFile()
        {
            // OpenOrCreate creates an empty file when none exists. That file has length 0, so the
            // method returns null instead of throwing.
            using (var fs = new FileStream(KeepingUserInfoPath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
            {
                var buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                if (buffer.Length == 0)
                {
                    return null;
                }

                using (var stream = new MemoryStream(buffer) { Position = 0 })
                {
                    return this.fileSerializer.ReadObject(stream) as UserInformation;
                }
            }
        }

        public Task<UserInformation> GetUserInfoFromFileAsync()
        {
            return Task.Run(GetUserInfoFromFile);
        }

        /// <summary>
        /// File.Delete does not throw for a missing file. The wildcard removes the photo whatever
        /// extension it was saved with.
        /// </summary>
        public void EraseUserInfo()
        {
            // clear json
            File.Delete(KeepingUserInfoPath);

            // clear photo
            foreach (var file in Directory.GetFiles(KeepingPath, "userPhoto.*"))
            {
                File.Delete(file);
            }
        }

        public Task EraseUserInfoAsync()
        {
            return Task.Run(EraseUserInfo);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user's data is unlimited
        /// </summary>
        public bool IsUnlimited { get; set; }

        /// <summary>
        /// Gets or sets the remaining amount of data
        /// </summary>
        public long TrafficRemaining { get; set; }

        /// <summary>
        /// Gets or sets the amount of data limit
        /// </summary>
        public long TrafficLimit { get; set; }

        private bool isTrafficExceeded;

        /// <summary>
        /// Setting true repeatedly raises TrafficLimitExceeded only once; for example, the sequence
        /// false, true, true, false, true raises it twice.
        /// </summary>
        public bool IsTrafficLimitExceeded
        {
            get => this.isTrafficExceeded;

            set
            {
                var wasExceededBefore = this.isTrafficExceeded;
                this.isTrafficExceeded = value;

                if (value && wasExceededBefore == false)
                {
                    this.TrafficLimitExceeded?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler TrafficLimitExceeded;
    }
}
