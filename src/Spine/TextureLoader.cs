/*
 * Loads an atlas page's texture from a path; Unload takes a System.Object, because only System is
 * imported.
 */
using System;

namespace Spine {
	public interface TextureLoader {
		void Load (AtlasPage page, String path);
		void Unload (Object texture);
	}
}
