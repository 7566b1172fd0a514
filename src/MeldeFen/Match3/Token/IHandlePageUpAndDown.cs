/*
 * Contract for components that react to page-up and page-down requests.
 */
using UnityEngine;

namespace MeldeFen.Match3.Token {
	public interface IHandlePageUpAndDown {

		void OnPageUp();
		void OnPageDown();
	}
}
