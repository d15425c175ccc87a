/*
 * Contract for a view whose display is toggled by a flag and which reports whether it is static.
 */
using UnityEngine;

namespace FenveFen
{
	public interface IExternalLinkView
	{
		void Show (bool param);
		bool IsStatic { get; }
	}
}
