/*
 * Fixed-capacity queue over an array: head marks the newest slot and tail the oldest, and items
 * can be taken from either end. A ReaderWriterLockSlim that allows recursion guards each member,
 * because write-locked methods call read-locked ones such as IsEmpty and NextPosition on the same
 * thread.
 */
using System.Collections;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;

namespace Ch.Ixmeto.Common.Containers
{
	public class CircularBuffer<T> : IEnumerable
	{
		private T[] _buffer;

		private int _head;
		private int _tail;
		/// <summary>
		/// Count of stored items, which is needed because head sits one slot before tail both when
		/// the buffer is empty and when it is full.
		/// </summary>
		private int _length;
		private int _bufferSize;
		private readonly ReaderWriterLockSlim _lockObject;

		public int BufferSize
		{
			get
			{
				return _bufferSize;
			}
		}

		/// <summary>
		/// Reads a raw array slot rather than a position counted from tail, so emptied slots read
		/// as default(T).
		/// </summary>
		public object this [int index]
		{
			get
			{
				if (index < 0 || index >= BufferSize)
				{
					throw new System.ArgumentOutOfRangeException("index");
				}
				return _buffer[index];
			}
		}

		public CircularBuffer(int bufferSize)
		{
			_buffer = new T[bufferSize];
			_bufferSize = bufferSize;
			// Head starts one slot before tail. With size 4, the first Enqueue moves head from 3
			// to 0 and stores the item where tail already points.
			_head = bufferSize-1;
			_tail = 0;
			_lockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
		}

		/// <summary>
		/// Dequeues until empty so every slot is cleared, then restores the starting head and tail.
		/// </summary>
		public void Reset()
		{
			using( new WriteGuard(_lockObject))
			{
				while (!IsEmpty)
				{
					Dequeue();
				}
				_head = _bufferSize-1;
				_tail = 0;
			}
		}

		public bool IsEmpty
		{
			get
			{
				using( new ReadGuard(_lockObject))
					return _length == 0;
			}
		}

		public bool IsFull
		{
			get
			{
				using( new ReadGuard(_lockObject))
					return (_length == _bufferSize);
			}
		}

		public T Dequeue()
		{
			using ( new WriteGuard(_lockObject))
			{
				if (IsEmpty)
				{
					throw new System.InvalidOperationException("Queue exhausted");
				}

				T value = _buffer[_tail];
				_buffer[_tail] = default(T);
				_tail = NextPosition(_tail);
				_length--;

				return value;
			}
		}

		public T DequeueTheLastItem()
		{
			using (new WriteGuard(_lockObject))
			{
				if (IsEmpty)
				{
					throw new System.InvalidOperationException("Queue exhausted");
				}

				// Takes the newest item and steps head back. With size 4, head 0 becomes (0 - 1 +
				// 4) % 4 = 3.
				T value = _buffer[_head];
				_buffer[_head] = default(T);
				_head = NextPositionPriorToLastItem(_head);
				_length--;

				return value;
			}
		}

		private int NextPosition(int position)
		{
			using( new ReadGuard(_lockObject))
				return (position + 1) % _bufferSize;
		}

		private int NextPositionPriorToLastItem(int position)
		{
			using (new ReadGuard(_lockObject))
				return (position - 1 + _bufferSize) % _bufferSize;
		}

		public T Peek()
		{
			using( new ReadGuard(_lockObject))
				return _buffer[_tail];
		}

		public T PeekLastItem()
		{
			using (new ReadGuard(_lockObject))
				return _buffer[_head];
		}

		/// <summary>
		/// A full buffer rejects the item with -1; otherwise the method returns the array index
		/// where the item was stored.
		/// </summary>
		public int Enqueue(T toAdd)
		{
			using( new WriteGuard(_lockObject))
			{
				if (IsFull)
				{
					return -1; //failed to add item to buffer
				}

				//no buffer overflow risk, insert at position of the head
				_head = NextPosition(_head);
				_buffer[_head] = toAdd;

				if (IsFull)
				{
					_tail = NextPosition(_tail); //overwrite oldest with newest
				}
				else
					_length++;

				return _head; //inserted points palce index
			}
		}

		public IEnumerator GetEnumerator()
		{
			using( new ReadGuard(_lockObject))
				return new CircularBufferEnum<T>(this);
		}
	}
}
