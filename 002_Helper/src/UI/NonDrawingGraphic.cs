/*
 * Graphic with an empty mesh that draws nothing but still takes UI raycasts; PanelItem uses it as
 * an input blocker.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Helper.UI
{
    public class NonDrawingGraphic : Graphic
    {
        public override void SetMaterialDirty() { return; }
        public override void SetVerticesDirty() { return; }
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }
}
