/*
 * Recomputes sorting orders for every registered LayerElement so that objects higher in world y
 * draw behind lower ones. A coroutine refreshes after the first frame and then periodically, and
 * elements also join through AddNewJustInstWorker. Each refresh drops destroyed elements, orders
 * the rest by y descending and rebuilds parent-child links from the transform hierarchy. It then
 * gives each element an offset that is added to its renderers' default orders: normal elements go
 * tier by tier, lower ones go just below zero, and upper ones start at element count plus one
 * steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
 
namespace Solrevan{
    public class LayerController : MonoBehaviour
    {
        public static LayerController instance;
        /// <summary>
        /// Seconds between refreshes; WaitForSeconds uses scaled time, so refreshes pause while
        /// Time.timeScale is 0.
        /// </summary>
        public float updateIntencity = 0.5f;
        public List<LayerElement> list_LayerElements = new List<LayerElement>();
        /// <summary>
        /// Gap between consecutive offsets; if an element's own default orders spread wider than
        /// this, its renderers interleave with the next element's.
        /// </summary>
        public int layerStep = 100;
        
        int curDeltaCounter;
     
        void Awake ()
        {
            instance = this;
        }
     
        void Start()
        {
            //Инициализирующие функции
            foreach(LayerElement _ls in GameObject.FindObjectsOfType<LayerElement>())
            {
                // FindObjectsOfType returns only active objects; this sweep catches elements that
                // tried to register while instance was still unset.
                if(!list_LayerElements.Contains(_ls))
                {
                    list_LayerElements.Add(_ls);
                }
            }
            StartCoroutine (LayerWork());
        }
     
        IEnumerator LayerWork ()
        {
            //Как можно чаще пересчитываем слои
            yield return new WaitForEndOfFrame ();
            // Waiting for the end of the first frame lets every Start in the scene run first, so
            // elements have recorded their renderers.
            ManualLayerRefresh();
            while (true)
            {
                ManualLayerRefresh ();
                yield return new WaitForSeconds (updateIntencity);
            }
        }
    
        public void RefreshAllLists_AddNewItems()
        {
            //Обновляем все списки и пересчитываем новыми элементами
            RemoveNulls();
            foreach(LayerElement item in list_LayerElements)
            {
                item.CheckForNewItems();
            }
            ManualLayerRefresh();
        }
    
    
        public void AddNewJustInstWorker(LayerElement _lw)
        {
            //Добавляем вновь созданный элемент
            if(!list_LayerElements.Contains(_lw))
            {
                list_LayerElements.Add(_lw);
                ManualLayerRefresh();
            }
        }

        /// <summary>
        /// Unlike the LayerElement overload, this refreshes even when the element is already
        /// listed; a GameObject without a LayerElement is logged and ignored.
        /// </summary>
        public void AddNewJustInstWorker(GameObject _go)
        {
            //Добавляем вновь созданный элемент
            if(!_go.GetComponent<LayerElement>())
            {
                Debug.Log("НЕТ ВОРКЕРА");
                return;
            }
            if(!list_LayerElements.Contains(_go.GetComponent<LayerElement>()))
            {
                list_LayerElements.Add(_go.GetComponent<LayerElement>());
            }
            ManualLayerRefresh();
        }
    
        void RemoveNulls ()
        {
            //Удаляем ссылки на уничтоженные объекты
            List<LayerElement> __tList = new List<LayerElement> ();
            foreach (LayerElement _i in list_LayerElements)
            {
                if (_i != null)
                {
                    __tList.Add (_i);
                }
            }
            // Unity's overloaded == treats destroyed components as null, so they are dropped; the
            // field is replaced by a new list.
            list_LayerElements = new List<LayerElement> (__tList);
        }
    
        /// <summary>
        /// Starting from 0 means the tier loop always covers tier 0 and never visits negative
        /// sortLayer values.
        /// </summary>
        int GetMaxOrder ()
        {
            //Функция для нахлждения максимального слоя сортировки
            int __maxOrder = 0;
            foreach (LayerElement w in list_LayerElements)
            {
                if (w.sortLayer > __maxOrder)
                {
                    __maxOrder = w.sortLayer;
                }
            }
            return __maxOrder;
        }
        
        public void ManualLayerRefresh()
        {
            //Основная функция для пересчета слоев
            RemoveNulls();
            //Создаем раздел для дочерних и последних объектов сортировки
            List<LayerElement> list_lowerOnes = new List<LayerElement>();
            List<LayerElement> list_upperOnes = new List<LayerElement>();
            int maxOrder = GetMaxOrder();
            //Сортируем для последу\ющей работы по дочерним объектам
            for (int i0 = 0; i0 < list_LayerElements.Count; i0++)
            {
                // This bubble sort swaps whenever the left element is lower, leaving the highest y
                // first. For example, y 1, 4, -2 become 4, 1, -2, so y 4 gets the smallest offset.
                for (int i1 = 0; i1 < list_LayerElements.Count - 1; i1++)
                {
                    if (list_LayerElements [i1].transform.position.y < list_LayerElements [i1 + 1].transform.position.y)
                    {
                        LayerElement tL = list_LayerElements [i1];
                        list_LayerElements [i1] = list_LayerElements [i1 + 1];
                        list_LayerElements [i1 + 1] = tL;
                    }
                }
            }
        
            foreach (LayerElement w in list_LayerElements)
            {
                //Сброс иерархий
                w.iAmChild = false;
                // Links are rebuilt from scratch on each refresh, so reparented objects lose their
                // stale links.
                w.list_MyParents.Clear ();
                w.list_MyChilds.Clear ();
            }

            foreach (LayerElement w in list_LayerElements)
            {
                //Заполняем иерархии родителей и детей
                foreach (LayerElement y in w.GetComponentsInChildren<LayerElement>())
                {
                    // GetComponentsInChildren includes the element itself and every nested
                    // descendant, so grandchildren are listed under each ancestor.
                    if (y != w)
                    {
                        w.list_MyChilds.Add (y);
                        y.iAmChild = true;
                        if (!y.list_MyParents.Contains (w))
                        {
                            y.list_MyParents.Add (w);
                        }
                    }
                }
            }
        

            for (int curOrder = 0; curOrder <= maxOrder; curOrder++)
            {
                //Цикл сортировки детей
                for (int i = 0; i < list_LayerElements.Count; i++)
                {
                    //Сначала сортируем самых первых в иерархии, далее стандартная сортировка
                    if (list_LayerElements [i] && curOrder == list_LayerElements [i].sortLayer)
                    {
                        if (!list_LayerElements [i].ignore && !list_LayerElements [i].lower && !list_LayerElements [i].upper && !list_LayerElements [i].iAmChild)
                        {
                            // With step 100 and y-sorted roots A and B, where A has one child, A
                            // gets 0, its child 100 and B 200; each renderer's order becomes its
                            // default plus that offset.
                            list_LayerElements [i].SetTemp__OrderInLayer (curDeltaCounter);
                            curDeltaCounter += layerStep;
                            foreach (LayerElement ch in list_LayerElements [i].list_MyChilds)
                            {
                                // The child's own flags are not checked here; a lower or upper
                                // child is placed again by the passes below once it lands in those
                                // lists.
                                ch.SetTemp__OrderInLayer (curDeltaCounter);
                                curDeltaCounter += layerStep;
                            }
                        }
                        else if (list_LayerElements [i].lower && !list_LayerElements [i].ignore && !list_LayerElements [i].upper)
                        {
                            list_lowerOnes.Add (list_LayerElements [i]);
                        }
                        else if (!list_LayerElements [i].lower && !list_LayerElements [i].ignore && list_LayerElements [i].upper)
                        {
                            list_upperOnes.Add (list_LayerElements [i]);
                        }
                        else if (list_LayerElements [i].ignore || list_LayerElements [i].lower || list_LayerElements [i].upper)
                        {
                            // Reached by ignored elements and by elements marked both lower and
                            // upper. Both revert to stored defaults; plain children keep the order
                            // their parent's loop gave them.
                            list_LayerElements [i].ReturnDefault__OrderInLayer ();
                        }
                    }
                }
            }


            //выставляем их в течение всей карты
            list_lowerOnes.Sort ((LayerElement us1, LayerElement us2) =>
            {
                return us1.lowerUpperPosition.CompareTo (us2.lowerUpperPosition);
            });
            for (int i = 0; i < list_lowerOnes.Count; i++)
            {
                // With step 100, lower elements in lowerUpperPosition order get offsets -100, -99,
                // -98 and so on.
                list_lowerOnes [i].SetTemp__OrderInLayer (i + (-layerStep));
            }

            list_upperOnes.Sort ((LayerElement us1, LayerElement us2) =>
            {
                return us1.lowerUpperPosition.CompareTo (us2.lowerUpperPosition);
            });
            for (int i = 0; i < list_upperOnes.Count; i++)
            {
                // With 10 elements and step 100, upper elements get offsets of 1100, 1200 and so
                // on, in lowerUpperPosition order.
                list_upperOnes [i].SetTemp__OrderInLayer ((list_LayerElements.Count + (i + 1)) * layerStep);
            }
            // The counter is reset at the end, so each refresh starts from an offset of 0.
            curDeltaCounter = 0;
        }
    }
}
