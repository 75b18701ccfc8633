/*
 * Meteor boss in a fight scene: Start logs an analytics start event, loops a roar every 15 s and,
 * unless the hero has already won, calls GoBullet every 2 s after 1 s. Each GoBullet roll starts a
 * fire stream, throws one of two projectiles or does nothing, and only while canCreateBullet is
 * true, which the stream clears for its duration. StopAllInvoke ends the roar, any pending or
 * active stream and all coroutines.
 */
using System.Collections;
using UnityEngine;
using OBTAVEL;
using DG.Tweening;
using OBTAVEL.Audio;
using Spine;

public class LavaMonster_fight_controller : ABossFight
{
    GameObject water;
    GameObject bullet;
    ParticleSystem particle;
    //ariables for adding streams
    public Transform startPosStream;
    public GameObject ParentStream;
    Quaternion startRotat;

    // Use this for initialization
    void Start()
    {
        OBTAVEL.AnalyticsManager.LogEvent("Fight_Meteor", "Start");
        StartCoroutine("MonsterScream");  //Запуск корутины рёва с интервалом 15сек 
        if (!C_Game_Controller.Instance.hero_is_win)
        {
            InvokeRepeating("GoBullet", 1f, 2f);
        }
    }


    IEnumerator GoStream()
    {
        if (canCreateBullet)
        {
            // The attack starts one second in; tween id 1 lets StopAllInvoke kill it if it has not
            // fired yet.
            DOVirtual.DelayedCall(1f, () =>
            {
                StopBackInIdle();
                animator.state.SetAnimation(0, "attack", true);
                AudioControllerBase.Play("FireShoot-remade").SetGroup(StreamGroup.FX).Loop(true).Start();
                water = PoolManager.GetObject("FireStream", startPosStream.position);
                startRotat = water.transform.localRotation;//Фиксируем первоначальный поворот аквы
                Fight_Controller.isStreamActive = true;//Указатель что стрим активен и можно отправлять снаряд мимо
                PostEventStreamGo();
                // Clearing the flag makes GoBullet skip until DelayedStopStream sets it back; the
                // next GoBullet, due one second later, already finds it false.
                canCreateBullet = false;
            }, false).id = 1;
            // Measured from the coroutine start, so the stream runs about 5 s after its one-second
            // delay.
            yield return new WaitForSeconds(6);
            AudioControllerBase.StopSound("FireShoot-remade");
            DelayedStopStream();
        }
    }

    IEnumerator MonsterScream()
    {
        float repeatRate = 15;

        while (true)
        {
            AudioControllerBase.Play("big monster3").SetVolume(1).SetGroup(StreamGroup.FX).Start();

            yield return new WaitForSeconds(repeatRate);
        }
    }

    /// <summary>
    /// Super hit animation. Override from parent.
    /// </summary>
    public override void HitSuperAnim()
    {
        animator.state.SetAnimation(0, "huk_superhit", false);
    }

    private void DelayedStopStream()
    {
        animator.state.SetAnimation(0, "idel2", true);
        AudioControllerBase.StopSound("FireShoot-remade");
        Fight_Controller.isStreamActive = false;//Указатель что стрим не активен, можно выяснять где следущая вода. 
        PostEventStreamStop();

        GameObject pool = GameObject.FindGameObjectWithTag("MainPool");
        if (water != null)
        {
            // Returns the stream object to the pool instead of destroying it.
            water.GetComponent<PoolObject>().ReturnToPool();
        }
        canCreateBullet = true;
    }
    public override void GoBullet()
    {
        if (canCreateBullet)
        {
            // Random.Range with ints excludes the upper bound, so res is 0 to 99: below
            // indexStream starts a stream, below indexBullet a projectile, otherwise the turn
            // passes.
            res = Random.Range(0, 100);
            int changePositionBullet = Random.Range(0, 3); //Использую для создания ветора полёта снаряда в три стороны.
            if (res < indexStream) //Вторая проверка выбор водяной пушки или снаряда
            {
                if (this.gameObject.activeInHierarchy)
                    StartCoroutine(GoStream());
            }
            else if (res < indexBullet)
            {
                AudioController.PlaySound("mt_fly", OBTAVEL.StreamGroup.FX, 1f, false);
                animator.state.SetAnimation(0, "reaction", false); // Смена анимации при соврешении выстрела
                // 0 gives the second prefab and 1 the first, each with equal chance.
                int randomBullet = Random.Range(0, 2); //Использую равномерный выбор среди двух шаров. Выбор снаряда.
                if (randomBullet == 0)
                {
                    bullet = PoolManager.GetObject(PrefabBulletName2.name, start_pos.position);
                }
                else if (randomBullet == 1)
                {
                    bullet = PoolManager.GetObject(PrefabBulletName1.name, start_pos.position);
                }
                if(bullet.GetComponent<Rigidbody2D>())
                {
                    // Each force is applied with ForceMode2D.Force in one call: 0 throws up 900
                    // and left 1200, 1 flat left 1600, and 2 sums up 500 with (-1200, -120) to
                    // about (-1200, 380).
                    if (changePositionBullet == 0)
                    {
                        print(0);
                        bullet.GetComponent<Rigidbody2D>().AddForce((Vector3.up * 900f), ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 1200f, ForceMode2D.Force);
                    }
                    if (changePositionBullet == 1)
                    {
                        print(1);
                        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 1600f, ForceMode2D.Force);
                    }
                    if (changePositionBullet == 2)
                    {
                        print(2);
                        bullet.GetComponent<Rigidbody2D>().AddForce((Vector3.up * 500f), ForceMode2D.Force);
                        bullet.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1f, -0.1f) * 1200f, ForceMode2D.Force);
                    }
                }
            }
        }
    }
    public override void StopAllInvoke()
    {
        base.StopAllInvoke();
        StopCoroutine("MonsterScream");
        // Kills a stream attack still waiting in its one-second delay before DelayedStopStream
        // resets the stream state.
        DOTween.Kill(1);
        DelayedStopStream();
        StopAllCoroutines();
    }

    //Для аналитики.
    public void FinishSceneWin()
    {
        OBTAVEL.AnalyticsManager.LogEvent("Fight_Meteor", "Finish");
        Debug.Log("Event sended WINNER");
    }
    public void FinishSceneFail()
    {
        OBTAVEL.AnalyticsManager.LogEvent("Fight_Meteor", "Finish: FAIL");
        Debug.Log("Event sended LOOSER");
    }
}
