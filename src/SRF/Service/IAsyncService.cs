/*
 * Exposes one read-only flag, IsLoaded, for a service's loaded state.
 */
using UnityEngine;
using SRF;

namespace SRF.Service
{
	public interface IAsyncService
	{
		bool IsLoaded	{ get; }
	}
}
