/*
 * Game phase held in GameManager.CurrentState; the tests expect Running once Main has started.
 */
namespace EvnoTra
{
    public enum State
    {
        Loading,
        Running
    }
}
