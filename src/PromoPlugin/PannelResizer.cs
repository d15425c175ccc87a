/*
 * Resizes its panel to fit the content of a child ScrollRect, capped by max_size. The resize runs
 * at the end of the frame after Start, or after any call to ResizePannel. Awake caches the rect
 * transforms and layout groups that SetPannelSize reads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace PromoPlugin
{
    [RequireComponent(typeof(RectTransform))]
    public class PannelResizer : MonoBehaviour
    {
        private RectTransform pannel;
        private RectTransform scroller;
        private RectTransform scroll_content;
        private VerticalLayoutGroup vert_layout;
        private HorizontalLayoutGroup hor_layout;
        private ScrollRect scroll_rect;

        public Vector2 max_size = new Vector2(65, 315);

        private void Awake()
        {
            scroll_rect = GetComponentInChildren<ScrollRect>();
            if (scroll_rect == null)
            {
                Debug.LogError("Component ScrollRect is absent in child");
                return;
            }
            pannel = GetComponent<RectTransform>();
            scroller = scroll_rect.GetComponent<RectTransform>();
            scroll_content = scroll_rect.content;
            vert_layout = GetComponentInChildren<VerticalLayoutGroup>();
            hor_layout = GetComponentInChildren<HorizontalLayoutGroup>();
        }

        void Start()
        {
            ResizePannel();
        }

        public void ResizePannel()
        {
            StartCoroutine(WaitFrameAndResize());
        }

        void SetPannelSize()
        {
            Vector2 pannel_size = pannel.sizeDelta;
            // On each axis, the scroller's inset from the panel is the sum of its absolute
            // offsets.
            Vector2 scroller_size = new Vector2(Mathf.Abs(scroller.offsetMax.x) + Mathf.Abs(scroller.offsetMin.x),
                                                    Mathf.Abs(scroller.offsetMax.y) + Mathf.Abs(scroller.offsetMin.y));
            Vector2 layout_cum_size = new Vector2(
                hor_layout != null ? hor_layout.padding.left + hor_layout.padding.right : 0,
                vert_layout != null ? vert_layout.padding.top + vert_layout.padding.bottom : 0);

            // Content no larger than its layout padding counts as empty and gives 0; otherwise the
            // panel needs the content size plus the inset. For example, content width 200 with
            // padding 20 and inset 10 gives 210.
            float length =  scroll_content.sizeDelta.x - layout_cum_size.x > 0 ? scroll_content.sizeDelta.x + scroller_size.x : 0;
            float height = scroll_content.sizeDelta.y - layout_cum_size.y > 0 ? scroll_content.sizeDelta.y + scroller_size.y: 0;

            // A max of 0 keeps the current size on that axis; otherwise the smaller of need and
            // max wins. For example, max 315 against a need of 210 gives 210.
            pannel_size.x = max_size.x == 0 ? pannel_size.x : max_size.x > length ? length : max_size.x;
            pannel_size.y = max_size.y == 0 ? pannel_size.y : max_size.y > height ? height : max_size.y;

            pannel.sizeDelta = pannel_size;

            if (pannel.localPosition.y != 0)
            {
                Vector3 pos = pannel.localPosition;
                // A panel placed off-centre vertically moves to plus or minus its own new height
                // and stays on the same side.
                pos.y = Mathf.Sign(pannel.localPosition.y) * pannel.sizeDelta.y;
                pannel.localPosition = pos;
            }
            
        }

        IEnumerator WaitFrameAndResize()
        {
            // Waiting for the end of the frame lets layout groups settle content sizes before they
            // are read.
            yield return new WaitForEndOfFrame();
            SetPannelSize();
        }
    }

}
