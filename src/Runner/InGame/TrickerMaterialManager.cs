/*
 * Singleton holding tricker materials: the normal one from a serialized field, the special one
 * read from the MeshRenderer on its own GameObject, which must exist.
 */
using UnityEngine;

namespace Runner.InGame
{

    public class TrickerMaterialManager : SingletonBehaviour<TrickerMaterialManager>
    {
        [SerializeField]
        Material m_normalMaterial;

		public Material normalMaterial
		{
			get { return m_normalMaterial; }
		}

		public Material specialMaterial
		{
			get { return GetComponent<MeshRenderer>().sharedMaterial; }
		}
    }

}
