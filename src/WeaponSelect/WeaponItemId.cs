/*
 * Marked Serializable, so an inspector array of these gives each role its own id list.
 */
namespace WeaponSelect
{
    // 每个角色的武器道具id（日志用），按武器序号
    [System.Serializable]
    public class WeaponItemId
    {
        public int[] ItemId;
    }
}
