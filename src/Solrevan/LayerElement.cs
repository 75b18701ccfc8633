/*
 * Records every renderer under this object, inactive ones included, with its original sorting
 * order, so that LayerController can set each renderer to that default plus an offset and can
 * restore it later. Start takes the snapshot, optionally compresses the defaults, and registers
 * with the controller, as OnEnable also does. The controller reads sortLayer and the ignore,
 * lower, upper and lowerUpperPosition flags. It rewrites iAmChild and the two hierarchy lists on
 * every refresh.
 */
using System.Collections.Generic;
using UnityEngine;
 
namespace Solrevan{
    public class LayerElement : MonoBehaviour
    {

        [Header("Слой сортировки, чем больше, тем выше")]
        public int sortLayer;
        public bool ignore;
        public bool lower;
        public bool upper;
        /// <summary>
        /// This is the ascending sort key within the lower or upper group.
        /// </summary>
        public int lowerUpperPosition;
        public bool iAmChild;
        [Header("Нужно ли пересортировать дефолтные слои от ноля")]
        public bool isNeedZeroResort;
        public List<LayerElement> list_MyChilds = new List<LayerElement>();
        public List<LayerElement> list_MyParents = new List<LayerElement>();
        public List<OrdersLayerParams> list_defaultOrderParams = new List<OrdersLayerParams>();

        private bool isAllowedChangeLayer = true;

        [System.Serializable]
        public class OrdersLayerParams
        {
            public int defaultOrderInLayer;
            /// <summary>
            /// The order as first read is kept apart from defaultOrderInLayer so that rebuilding
            /// ranks always starts from the renderer's own values.
            /// </summary>
            public int rawOrderInLayer;
            public Renderer currentRenderer;
            public string defaultSortingLayerName;
        }


        void Start()
        {
            //Сохраняем данные о рендерах
            foreach (Renderer rOne in GetComponentsInChildren<Renderer>(true))
            {
                OrdersLayerParams tOnDefault = new OrdersLayerParams();
                tOnDefault.currentRenderer = rOne;
                tOnDefault.defaultOrderInLayer = rOne.sortingOrder;
                tOnDefault.rawOrderInLayer = rOne.sortingOrder;
                tOnDefault.defaultSortingLayerName = rOne.sortingLayerName;
                list_defaultOrderParams.Add(tOnDefault);
            }
            if (isNeedZeroResort)
            {
                RebuildDefaultOrder();
            }

                

            if (LayerController.instance)
            {
                // If OnEnable already registered the element before this snapshot, the call adds
                // nothing and triggers no refresh, and the renderers get their orders on the
                // controller's next refresh.
                LayerController.instance.AddNewJustInstWorker(this);
            }
        }
        public void OnEnable()
        {
            if(LayerController.instance)
            {
                LayerController.instance.AddNewJustInstWorker(this);
            }
        }

        /// <summary>
        /// Compresses the renderers' own orders to dense ranks. For example, -3, 5, 5, 20 become 0,
        /// 1, 1, 2, and a renderer of 7 found later takes 2, pushing 20 to 3.
        /// </summary>
        void RebuildDefaultOrder()
        {
            //перестроение порядка дефолтных слоев
            list_defaultOrderParams.Sort((OrdersLayerParams us1, OrdersLayerParams us2) =>
            {
                // Sorting on raw values means later additions are ranked from the originals rather
                // than from earlier ranks.
                return us1.rawOrderInLayer.CompareTo(us2.rawOrderInLayer);
            });

            int increaser = 0;
            int checker = 0;
            for (int i = 0; i < list_defaultOrderParams.Count; i++)
            {
                // The first entry gets rank 0, and each later entry moves up one rank only when
                // its raw value differs from the previous one.
                if (i == 0)
                {
                    checker = list_defaultOrderParams[i].rawOrderInLayer;
                    list_defaultOrderParams[i].defaultOrderInLayer = increaser;
                }
                else
                {
                    if (checker != list_defaultOrderParams[i].rawOrderInLayer)
                    {
                        increaser++;
                    }
                    checker = list_defaultOrderParams[i].rawOrderInLayer;
                    list_defaultOrderParams[i].defaultOrderInLayer = increaser;
                }
            }
        }

        public void ReturnDefault__OrderInLayer()
        {
            foreach (OrdersLayerParams temp in list_defaultOrderParams)
            {
                // Entries whose renderer has been destroyed are skipped rather than removed.
                if (temp.currentRenderer != null)
                {
                    temp.currentRenderer.sortingOrder = temp.defaultOrderInLayer;
                }
            }
        }

        public void SetTemp__OrderInLayer(int _layerStep)
        {
            //Присваеваем дочерним рендерам позицию
            if (isAllowedChangeLayer)
            {
                foreach (OrdersLayerParams temp in list_defaultOrderParams)
                {
                    if (temp != null)
                    {
                        if (temp.currentRenderer != null)
                        {
                            // For example, a renderer with default 2 and offset 300 gets sorting
                            // order 302.
                            temp.currentRenderer.sortingOrder = (temp.defaultOrderInLayer + _layerStep);
                        }
                    }
                }
            }
        }

        public void CheckForNewItems()
        {
            //Проверка новых рендеров
            List<OrdersLayerParams> newOnes = new List<OrdersLayerParams>();
            foreach (Renderer rOne in GetComponentsInChildren<Renderer>(true))
            {
                bool toAdd = true;
                foreach (OrdersLayerParams w in list_defaultOrderParams)
                {
                    // Entries are matched by renderer reference, and each new renderer's current
                    // order becomes its default.
                    if (w.currentRenderer == rOne)
                    {
                        toAdd = false;
                    }
                }
                if (toAdd)
                {
                    newOnes.Add(new OrdersLayerParams()
                    {
                        currentRenderer = rOne,
                        defaultOrderInLayer = rOne.sortingOrder,
                        rawOrderInLayer = rOne.sortingOrder,
                        defaultSortingLayerName = rOne.sortingLayerName
                    });
                }
            }
            foreach(var item in newOnes)
            {
                list_defaultOrderParams.Add(item);
            }
            // Rebuilding ranks the old and new entries together.
            if (isNeedZeroResort)
            {
                RebuildDefaultOrder();
            }
        }

        public int GetDefaultOrderOf(string _itemName)
        {
            //Получает на вход текстовый идентификатор
            foreach (OrdersLayerParams _info in list_defaultOrderParams)
            {
                // Returns the first renderer whose GameObject name matches; 0 is returned when
                // none does, which looks the same as a real default of 0.
                if (_info.currentRenderer != null && _info.currentRenderer.name == _itemName)
                {
                    return _info.defaultOrderInLayer;
                }
            }
            Debug.Log("LayerWorker-->> Элемент по имени не найден");
            return 0;
        }

        public int GetDefaultOrderOf(Transform _itemTransform)
        {
            foreach (OrdersLayerParams _info in list_defaultOrderParams)
            {
                // Matches the exact Transform, so only the renderer on that object counts, not the
                // renderers on its children.
                if (_info.currentRenderer != null && _info.currentRenderer.transform == _itemTransform)
                {
                    return _info.defaultOrderInLayer;
                }
            }
            Debug.Log("LayerWorker-->> Элемент по имени не найден");
            return 0;
        }


        /// <summary>
        /// Takes effect on the controller's next refresh, which reads sortLayer.
        /// </summary>
        public void SetSortLayer(int _sortLayer)
        {
            //Присваивание нового слоя
            sortLayer = _sortLayer;
        }
    }
}
