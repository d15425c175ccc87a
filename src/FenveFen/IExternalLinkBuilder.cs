/*
 * Contract for an object that creates an external link and later destroys it.
 */
using UnityEngine;

namespace FenveFen
{
	public interface IExternalLinkBuilder
	{
		void CreateLink ();
		void DestroyLink ();
	}
}
