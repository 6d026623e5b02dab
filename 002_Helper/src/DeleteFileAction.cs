using Helper.UI;
using UnityEngine;
using System.IO;

namespace Helper {
    namespace UI {

        /// <summary>
        /// Delete a file
        /// </summary>
        public class DeleteFileAction : MenuAction {

            /// <summary>
            /// Is diretory persistent of relative
            /// </summary>
            public bool persistentDataPath;

            /// <summary>
            /// The file name
            /// </summary>
            public string fileName;

            /// <summary>
            /// Execute the action
            /// </summary>
            public override void Execute() {

                base.Execute();

                // Only a forward slash is added between the persistent folder and the name;
                // otherwise the name is used as given, relative to the working directory.
                string path = persistentDataPath ? Application.persistentDataPath + "/" + fileName : fileName;

                // A missing file is skipped without error.
                if (File.Exists(path)) {

                    File.Delete(path);
                }
            }
        }

    }

}
