using System.Collections;
using Ch.Ixmeto.Common.Containers;

/// <summary>
/// The enumerator used to iterate over the elements in a <see cref="CircularBuffer{T}"/>.
/// The enumerator always starts a new iteration at the last element.
/// </summary>
/// <typeparam name="T">the element type</typeparam>
public class CircularBufferEnum<T> : IEnumerator
{
    /// <summary>
    /// The buffer to iterate
    /// </summary>
    private readonly CircularBuffer<T> _circBuffer;

    /// <summary>
    /// buffer iterator
    /// </summary>
    private int _bufferIt;


    /// <summary>
    /// construct a new enumerator that can be used to iterate over the given buffer.
    /// </summary>
    /// <param name="buffer">the buffer</param>
    public CircularBufferEnum(CircularBuffer<T> buffer)
    {
        _circBuffer = buffer;
        _bufferIt = -1; // Start over at the end of the circular buffer is more efficient. It's the same behaviour as with Reset().
    }

    #region IEnumerator Members

    /// <summary>
    /// Moves to the next position of the buffer.
    /// </summary>
    /// <returns>true if position was updated, otherwise false.</returns>
    public bool MoveNext()
    {
        var isMoved = true;
        // Visits indices 0 to BufferSize - 1 through the buffer's indexer. Example: BufferSize 3
        // gives 0, 1, 2, then false. With BufferSize 0 it returns false at once.
        if (_bufferIt < _circBuffer.BufferSize - 1)
            _bufferIt++;
        else
            isMoved = false;

        return isMoved;
    }

    /// <summary>
    /// Resets the position.
    /// </summary>
    public void Reset()
    {
        _bufferIt = -1;
    }

    /// <summary>
    /// Valid only after MoveNext has returned true. Before that, the index is -1.
    /// </summary>
    public object Current => _circBuffer[_bufferIt];

    #endregion
}
