/*
 * Shows one pipe's sprite on the Image of the first child and, on pointer down, passes that pipe's
 * type to the grid's CheckSelectedPipe; Init must run before any press.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ValnoVik.Common;
using Random = UnityEngine.Random;

namespace ValnoVik {
    internal sealed class PipePanelButton : MonoBehaviour {
        private static PipePanelButton activeButton;

        private Pipe m_CurrentPipe;
        private PipeGrid m_Grid;

        private Image m_Image;

        public void Init(Pipe pipe, PipeGrid grid) {
            m_CurrentPipe = pipe;
            m_Grid = grid;

            m_Image = transform.GetChild(0).GetComponent<Image>();
            m_Image.sprite = pipe.sprite;
        }

        public void OnPointerDown() {
            m_Grid.CheckSelectedPipe(m_CurrentPipe.type);
        }
    }
}
