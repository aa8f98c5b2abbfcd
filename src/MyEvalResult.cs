/*
 * Evaluation states with fixed integer values; a default-initialized value is Unassigned.
 */
namespace DataNetUtil
{
    public enum MyEvalResult
    {
        Unassigned = 0,
        Review = 1,
        Approved = 2,
        Declined = 3
    }
}
