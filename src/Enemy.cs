using UnityEngine;

/// <summary>
/// 敌人: dies once when its hp runs out and leaves a gold coin behind.
/// </summary>
public class Enemy : Biont
{
    public float curHp;
    // 首领：首领关卡击败它即通关
    public bool isBoss;
    private bool isDead;

    void Awake()
    {
        myTF = transform;
    }

    public void SetReceiveAttack(int hurtNum, Vector3 hurtDirection)
    {
        if (isDead)
        {
            return;
        }
        curHp -= hurtNum;
        if (curHp <= 0)
        {
            isDead = true;
            Data.self.curKillEnemyNum++;
            GameObject coin = Data.self.objectPool.SetSpawn(Data.self.GoldCoinObj, myTF.position, Quaternion.identity);
            coin.GetComponent<Coin>().CoinExplode();
            gameObject.SetActive(false);
        }
    }
}
