/*
 * Exposes a block-type real value as a ValueItem by passing its properties through to the wrapped
 * IUpdateValueBlock. ByteArray and Result are taken under this item's read or write guard, while
 * the size, transfer unit and timeout go straight through. Update and event release are forwarded
 * to the wrapped object.
 */
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems.RealValues;

namespace Ixmeto.Common.DeviceControl.ValueItems;

public class ValueItemBlock : ValueItem
{
    private readonly IUpdateValueBlock _realValue;

    public ValueItemBlock(byte callerId, ushort index, byte subIndex, IUpdateValueBlock realValue)
    {
        // The key is built from caller id, index and sub-index; the second constructor skips this
        // and leaves ValueItemKey unset.
        ValueItemKey = GenerateValueItemKey(callerId, index, subIndex);

        _realValue = realValue;
		_realValue.OnRealValueItemChangedEvent += OnRealValueItemChangedHandler;
        RealValueItem = _realValue;
    }

    public ValueItemBlock(IUpdateValueBlock realValue)
    {
        _realValue = realValue;
		_realValue.OnRealValueItemChangedEvent += OnRealValueItemChangedHandler;
        RealValueItem = _realValue;
    }

    /// <summary>
    /// Goes through the base RealValueItem, which the constructors set to the same object as
    /// _realValue.
    /// </summary>
    public int WriteAnswerTimeout
    {
        get => RealValueItem.WriteAnswerTimeout;
        set => RealValueItem.WriteAnswerTimeout = value;
    }

    public ushort MaxTransferUnit
    {
        get => _realValue.MaxTransferUnit;
        set => _realValue.MaxTransferUnit = value;
    }

    public byte[] ByteArray
    {
        get
        {
            using (new ReadGuard(LockObject))
            {
                return _realValue.ByteArray;
            }
        }
        set
        {
            using (new WriteGuard(LockObject))
            {
                _realValue.ByteArray = value;
            }
        }
    }

    public int BlockSize
    {
        get => _realValue.BlockSize;
        set => _realValue.BlockSize = value;
    }

    public override CommResultT Result
    {
        get
        {
            using (new ReadGuard(LockObject))
            {
                return _realValue.Result;
            }
        }
    }
	/// <summary>
	/// Left empty, so changes in the block raise no property or item-changed notification at this
	/// level, unlike ValueItemString.
	/// </summary>
	protected override void OnRealValueItemChangedHandler(IRequestData requestData)
	{
	}

    /// <summary>
    /// The outcome is read afterwards through Result.
    /// </summary>
    public override void Update()
    {
        _realValue.Update();
    }

	/// <summary>
	/// Unhooks the handler the constructors attached, then lets the base release its own events.
	/// </summary>
	public override void ReleaseEvents ()
	{
		NotifyOnRelease ();

		if (_realValue != null) {
			_realValue.OnRealValueItemChangedEvent -= OnRealValueItemChangedHandler;
		}

		base.ReleaseEvents ();
	}
}
