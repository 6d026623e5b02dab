using System;
using UnityEngine;

namespace Helper {
    namespace Serialization {

        /// <summary>
        /// Container of serializable objects
        /// </summary>
        [Serializable]
        public class ObjectsContainer {

            public ObjectsContainer() {

                // Starts with an empty array so loops over the values run zero times without a
                // null check.
                values = new object[0];
            }

            public ObjectsContainer(object[] values) {

                // The given array is kept as is, without a copy.
                this.values = values;
            }

            /// <summary>
            /// Get or set the values of the container
            /// </summary>
            public object[] values { get; set; }
        }

    }

}
