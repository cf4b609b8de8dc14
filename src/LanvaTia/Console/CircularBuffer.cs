namespace LanvaTia.Console
{
	
	/*
	 * This is necessary because C# doesn't ever fully reclaim memory that has been
	 * allocatd a to collection.  So using the same allocated collection every time 
	 * will prevent additional memory from being allocated. 
	*/
	public class CircularBuffer<T>
	{
		private int _maxSize;
 
		private T[] _objBuffer;
	
		private int _front;

		private bool _isFull = false;

		/// <summary>
		/// Size must be positive; with zero the first Add indexes past the array.
		/// </summary>
		public CircularBuffer(int size)
		{
			_maxSize = size;
			_objBuffer = new T[_maxSize];
		}
 
		public int Length
		{
			get
			{
				// Lenth if the object if we have used the full size.
				if (_isFull)
				{
					return _maxSize;
				}
				// Length if the object if we haven't used the full size.
				else
				{
					// Before wrapping, _front equals how many items were added.
					return _front;
				}
			}
		}

		public int MaxSize
		{
			get
			{
				return _maxSize;
			}
		}
 
		public void Add(T obj)
		{
			_objBuffer[_front] = obj;
			_front++;
			
			//Start back at the beginning of the buffer array and denote that we had the buffer array full for more accurate length
			if (_front == _maxSize)
			{
				_front = 0;
				_isFull = true;
			}
		}
	
		/// <summary>
		/// Index 0 is the oldest item; example: size 3 after adding a,b,c,d gives _front 1, so
		/// index 0 maps to slot 1 (b).
		/// </summary>
		public T this[int i]
		{
			get
			{
				// Start at the top of buffer array by offsetting index 
				if (_isFull)
				{
					i += _front;

					// If we are on or greater that the max array size start back at the bottom
					if (i >= _maxSize)
					{
						i -= _maxSize;
					}
				}

				return _objBuffer[i];
			}
		}

		public void Clear()
		{
			// Slots are not cleared; old references stay in the array until they are overwritten.
			_front = 0;
			_isFull = false;
		}
	}
}
