/*
 * Parameterless delegate shapes for forward steps, plus backward steps with or without a
 * transferred value.
 */
namespace Chronos
{
    public delegate TResult ForwardFunc<TResult>();
    public delegate void ForwardAction();

    public delegate void BackwardAction();
    public delegate void BackwardFunc<T>(T transfer);
}
