/*
 * Lets Escape show or hide the top panel's children and background image, but only while isInGame
 * is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prototype.NetworkLobby
{
    public class LobbyTopPanel : MonoBehaviour
    {
        public bool isInGame = false;

        protected Image panelImage;
        protected bool isDisplayed = true;

        private void Start()
        {
            panelImage = GetComponent<Image>();
        }

        private void Update()
        {
            if (!isInGame)
                return;

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ToggleVisibility(!isDisplayed);
            }
        }

        /// <summary>
        /// Toggles each direct child; the null check covers calls that arrive before Start has
        /// cached the image.
        /// </summary>
        public void ToggleVisibility(bool visible)
        {
            isDisplayed = visible;

            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(isDisplayed);
            }

            if (panelImage != null)
            {
                panelImage.enabled = isDisplayed;
            }
        }
    }
}
