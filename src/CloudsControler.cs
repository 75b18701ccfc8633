using UnityEngine;
using DG.Tweening;

/// <summary>
/// Keeps a fixed pool of CloudsCount clouds made once in Awake. A cloud past the left bound is
/// moved beyond the right edge and given a new speed, tint and scale.
/// </summary>
public class CloudsControler : MonoBehaviour
{
    public Camera Cam;
    public Transform ActionCamera;                                      //камера, которая следит за персонажем
    public Light GeneralLight;
    public Transform ParentObj;

    public GameObject[] CloudPrefabs;                                   //список префабов облачков
    public int CloudsCount;

    /// <summary>
    /// These three arrays are parallel: the same index refers to the same cloud.
    /// </summary>
    private Rigidbody2D[] Clouds_RigidB;                                //жесткие тела для работы физики облаков
    private Transform[] Clouds_Transform;                               //трансформ компоненты облаков
    private SpriteRenderer[] Clouds_Renderer;                           //компоненты рендера облаков

    private float LeftBound;                                            //смещение относительно камеры по левому краю
    private float ScreenHalfWidth;                                      //половина ширины экрана
    public float Paralax = 2;

    public float min_velocity = 0.1f;                                   //минимельная скорость при генерации
    public float max_velocity = 1f;                                     //максимальная скорость при генерации

    public float min_y = 2.5f;                                          //минимельное значение по координате Y при генерации 
    public float max_y = 7;                                             //максимальное значение по координте Y при генерации
    public float left_margin = 5;                                       //смещение за экраном слева для деспавна
    public float right_margin = 5;                                      //смещение за экраном справа для спавна
    public float offset_range = 10;                                     //растяжка значения позиции по оси Х

    private float min_a = 0.7f;
    private float max_a = 0.9f;
    private float SunIntensity;
    private float SavedSunIntensity;

    public Vector2 Offset;
    public float y_max_shift;
    private bool Shadow;

    private bool InTween;                                               //признак в анимации
    private Vector2 CloudsScale;
    private Vector3 tmpV3;                                              //временная перменная Vector3

    private Color CloudsColor;                                          //текущий цвет облаков
    private Color tmpCol;                                               //временная перменная Color

    Sequence SunSeq;

    //создание игрового объекта
    private GameObject CreateGameObject(GameObject obj, bool defaultPos = true, Vector3 pos = new Vector3())
    {
        if (!defaultPos)
            pos = obj.transform.position;

        // All clouds take this object's z, whatever depth the prefab has.
        pos.z = transform.position.z;

        var newObj = Instantiate(obj, pos, Quaternion.identity);
        newObj.transform.parent = ParentObj;
        return newObj;
    }

    //инициализация системы облачков
    private void Awake()
    {
        Clouds_Transform = new Transform[CloudsCount];
        Clouds_RigidB = new Rigidbody2D[CloudsCount];
        Clouds_Renderer = new SpriteRenderer[CloudsCount];

        for (int i = 0; i < CloudsCount; i++)
        {
            // CloudPrefabs must not be empty when CloudsCount is above zero.
            Clouds_Transform[i] = CreateGameObject(CloudPrefabs[Random.Range(0, 
                CloudPrefabs.Length)]).transform;
            // Each prefab needs a Rigidbody2D and a SpriteRenderer, or later speed and colour
            // calls fail.
            Clouds_RigidB[i] = Clouds_Transform[i].GetComponent<Rigidbody2D>();
            Clouds_Renderer[i] = Clouds_Transform[i].GetComponent<SpriteRenderer>();
        }
    }

    //инициализация облачков
    public void Init()
    {
        //сброс позиции облачков
        tmpV3 = transform.position;
        tmpV3.x = 0;
        tmpV3.y = 0;
        transform.position = tmpV3;

        // This is half the visible width, orthographicSize times aspect. For example, 5 with 16:9
        // gives about 8.89 units.
        ScreenHalfWidth = Cam.orthographicSize * 2f * Cam.aspect * 0.5f;
        // ScreenHalfWidth must be set before repositioning, because the spread bounds use it.
        RepositionCloud();
        SetCloudSpeed();
        SetCloudsParams(Color.white, Vector2.one, true);
        // This is the baseline the shadow cycle dims from. If it is read during a running cycle,
        // it is the dimmed value.
        if (GeneralLight != null)
            SunIntensity = GeneralLight.intensity;
    }

    //установка текущего цвета, скейла и флага отображения тени для облачков
    public void SetCloudsParams(Color col, Vector2 scale, bool shadow, float transitionTime = 0)
    {
        // Only a colour change applies the call. With the current colour, the scale range and
        // shadow flag are also left unchanged.
        if (CloudsColor != col)
        {
            CloudsColor = col;
            CloudsScale = scale;
            Shadow = shadow;
            tmpCol = CloudsColor;
            for (int i = 0; i < Clouds_Renderer.Length; i++)
            {
                ColorClouds(i, transitionTime);
                ScaleClouds(i, transitionTime);
            }
        }
    }

    //устанвка позиции по высоте относительно позиции камеры
    private void SetPosY()
    {
        tmpV3 = transform.position;
        tmpV3.y = ActionCamera.position.y;
        transform.position = tmpV3;
    }

    //коррекция позиции по высоте относительно позиции камеры
    private void FixedUpdate()
    {
        SetPosY();
    }

    //обработка состояния облачков
    public void Process()
    {
        // A cloud further left than the visible left edge minus left_margin gets recycled.
        LeftBound = ActionCamera.position.x - ScreenHalfWidth - left_margin;

        for (int i = 0; i < Clouds_RigidB.Length; i++)
        {
            if (Clouds_Transform[i].position.x < LeftBound)
            {
                // Recycled clouds take the current tint and scale at once, with no transition.
                RepositionCloud(i);
                SetCloudSpeed(i);
                ColorClouds(i);
                ScaleClouds(i);
            }
        }

        if (Shadow)
            CloudsShadow();
    }

    //вызывается из контроллера паралакса при изменениии позиции камеры
    public void MoveBackground(Vector2 shift, Vector2 CamPos, float max_paralax)
    {
        tmpV3 = transform.position;
        // Only a positive horizontal shift moves the layer, and Offset.x is subtracted again on
        // every such call.
        if (shift.x > 0)
            tmpV3.x -= shift.x * Paralax + Offset.x;
        // Example: Paralax 2, max_paralax 4, shift.y 0, y_max_shift 1 gives CamPos.y + Offset.y +
        // 0.5.
        tmpV3.y = CamPos.y + Offset.y + (1 - Paralax / max_paralax) * (1 - shift.y) * y_max_shift;
        transform.position = tmpV3;
    }

    //установка позиции облачков в допустимые рамки перед камерой по горизонтали и вертикали
    private void RepositionCloud(int index = -1)
    {
        // The first spread runs from left_margin inside the left edge to right_margin +
        // offset_range past the right edge.
        var start = ActionCamera.position.x - ScreenHalfWidth + left_margin;
        var end = ActionCamera.position.x + ScreenHalfWidth + right_margin;

        // A negative index means every cloud.
        if (index < 0)
        {
            foreach (Transform item in Clouds_Transform)
            {
                tmpV3 = item.position;
                tmpV3.x = Random.Range(start, end + offset_range);
                tmpV3.y = ActionCamera.position.y + Random.Range(min_y, max_y);
                item.position = tmpV3;
            }
        }
        else
        {
            tmpV3 = Clouds_Transform[index].position;
            // A single recycled cloud always starts off-screen right, between end and end +
            // offset_range.
            tmpV3.x = end + Random.Range(0, offset_range);
            tmpV3.y = ActionCamera.position.y + Random.Range(min_y, max_y);
            Clouds_Transform[index].position = tmpV3;
        }
    }

    //рандомная установка скорости облачка влево
    private void SetCloudSpeed(int index = -1)
    {
        if (index < 0)
        {
            foreach (Rigidbody2D item in Clouds_RigidB)
            {
                item.velocity = Vector3.left * Random.Range(min_velocity, max_velocity);
            }
        }
        else
        {
            Clouds_RigidB[index].velocity = Vector3.left * Random.Range(min_velocity, max_velocity);
        }
    }

    //коррекция цвета облачка
    public void ColorClouds(int index, float transitionTime = 0)
    {
        tmpCol = CloudsColor;
        // Each cloud gets its own alpha between 0.7 and 0.9, replacing the alpha of the given
        // colour.
        tmpCol.a = Random.Range(min_a, max_a);
        if (transitionTime > 0)
            Clouds_Renderer[index].DOColor(tmpCol, transitionTime); //анимация цвета во время перехода
        else
            Clouds_Renderer[index].color = tmpCol;
    }

    //изменение размера облачка
    private void ScaleClouds(int index, float transitionTime = 0)
    {
        if (transitionTime > 0)
            Clouds_Transform[index].DOScale(Vector3.one * Random.Range(CloudsScale.x, CloudsScale.y), transitionTime); //анимация размера во время перехода (сажтия - подрастания)
        else
            Clouds_Transform[index].localScale = Vector3.one * Random.Range(CloudsScale.x, CloudsScale.y);
    }

    //анимация освещения солнца 
    private void CloudsShadow()
    {
        // Process calls this repeatedly. InTween keeps to one sequence at a time and is cleared in
        // OnComplete.
        if (!InTween)
        {
            InTween = true;
            if (GeneralLight != null)
            {
                SunSeq = DOTween.Sequence();
                // With SunIntensity 1, the cycle waits 3 to 9 s, dims to 0.85 to 0.9 over 4 to 6
                // s, holds 2 to 4 s, then returns to 0.95 to 1.0.
                SunSeq.AppendInterval(Random.Range(3f, 9f));
                SunSeq.Append(GeneralLight.DOIntensity(Random.Range(SunIntensity * .85f, SunIntensity * .9f), Random.Range(4f, 6f)).SetEase(Ease.InOutQuad)); //появление
                SunSeq.
                    AppendInterval(Random.Range(2f, 4f)); //пауза
                SunSeq.Append(GeneralLight.DOIntensity(Random.Range(SunIntensity * .95f, SunIntensity), Random.Range(4f, 6f)).SetEase(Ease.InOutQuad)); //исчезновение
                SunSeq.OnComplete(() => { InTween = false;});
            }
        }
    }
}
