using UnityEngine;

namespace Runner
{
    public static class ComponentExtensions
    {
        /// <summary>
        /// The first T on this object or one of its parents; null when none has one.
        /// </summary>
        public static T GetComponentUpwards<T>(this Component component) where T : Component
        {
            for (var t = component.transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Sets the layer of this object and of every object below it.
        /// </summary>
        public static void SetLayerRecursively(this GameObject obj, int layer)
        {
            obj.layer = layer;
            foreach (Transform child in obj.transform)
            {
                child.gameObject.SetLayerRecursively(layer);
            }
        }
    }
}
