/*
 * Each call fades a CanvasGroup in by one step. A hidden group is first activated at alpha 0, then
 * gains unscaled frame time times speed. A false isOpen does nothing.
 */
using UnityEngine;

public class Helpers {

	public static void UpdateCanvasVisibilty(CanvasGroup cg, float speed, bool isOpen, bool isButton) {
		if(isOpen) {
			if(!cg.gameObject.activeInHierarchy) {
				cg.alpha = 0;
				cg.gameObject.SetActive(true);
			}
			if(cg.alpha < 1) {
				cg.alpha += Time.unscaledDeltaTime * speed;
			} else if(cg.alpha > 1) {
				cg.alpha = 1;
			}
			if(isButton) {
				if(!cg.interactable) {
					cg.interactable = true;
				}
				if(!cg.blocksRaycasts) {
					cg.blocksRaycasts = true;
				}
			}
		}
	}
}
