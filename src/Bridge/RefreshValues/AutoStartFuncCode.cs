/*
 * Auto-start modes an AutoStartMember line can name in its second field.
 */
namespace lorrevia.com.Bridge.Common
{
    public enum AutoStartFuncCode
    {
        TRUE = 100,
        FALSE = 200,
        LIMITED = 300
    }
}
