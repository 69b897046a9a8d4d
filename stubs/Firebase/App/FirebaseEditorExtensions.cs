// Stand-in for Firebase's Firebase.Unity.Editor.FirebaseEditorExtensions: sets the app's database URL.
using System;

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl)
        {
            app.Options.DatabaseUrl = string.IsNullOrEmpty(databaseUrl) ? null : new Uri(databaseUrl, UriKind.RelativeOrAbsolute);
        }

        public static void SetEditorDatabaseUrl(this FirebaseApp app, Uri databaseUrl)
        {
            app.Options.DatabaseUrl = databaseUrl;
        }
    }
}
