/*
 * Forwards each N4313 option for Code 39, Code 93, Code 128, EAN-8 and EAN-13 to the object held
 * in remote, as one blocking Binder transaction per call, and turns the reply into a C# value.
 * Every method takes the same steps: obtain a request and a reply Parcel, write the interface
 * token and any argument, call Transact with the method's own transaction code, rethrow a remote
 * exception through ReadException, read one int, and recycle both parcels in a finally block.
 * Setters return the reply int tested against zero. Getters return it the same way as a bool, or
 * unchanged as an int. Beyond the shared remote field and the descriptor and transaction constants
 * on IBarcodeInterfaceStub, no state is kept between calls.
 */
using System;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface
		{
			/// <summary>
			/// Reads one flag from the remote side. The request carries only the interface token,
			/// so the transaction code alone tells the receiver which value to report.
			/// </summary>
			public bool N4313_GetCode39FullASCII()
			{
				// Parcel.Obtain takes a parcel from Android's pool. done carries the request and
				// softDone receives the reply, and both go back to the pool through Recycle once
				// the call ends.
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				// The initial false is only there for definite assignment. If any step in the try
				// block throws, the exception leaves the method after the finally block runs, so
				// callers only ever get a value read from the reply.
				bool mResult = false;
				try
				{
					// The token is written first so that the receiving side can check the request
					// was built for the same interface descriptor before it reads anything else.
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// Flags 0 makes this a two-way call. Transact returns only after the remote
					// has filled softDone, which is why the reply can be read on the next lines.
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode39FullASCII, done, softDone, 0);
					// ReadException has to come before ReadInt because the reply starts with an
					// exception header. If the remote threw, the exception is rethrown here and no
					// result is read.
					softDone.ReadException();
					// The reply int becomes a bool by comparing it with zero, so any nonzero value
					// counts as true. For example, a reply of 2 yields true and a reply of 0
					// yields false.
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					// Recycling in finally returns both parcels even when Transact or
					// ReadException throws. The result was already copied into mResult, so nothing
					// reads a parcel after it is recycled.
					softDone.Recycle();
					// The request is recycled after the reply. The order has no effect because
					// neither parcel is used afterwards.
					done.Recycle();
				}
				return mResult;
			}

			/// <summary>
			/// Sends nRedundancy unchanged as a 32-bit int. No range check is made on this side, so
			/// a negative or very large value is passed on as given.
			/// </summary>
			public bool N4313_SetCode93Redundancy(int nRedundancy)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// The argument follows the token. The receiving side must read values in this
					// write order, so adding or reordering arguments needs the same change on both
					// ends.
					done.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode93Redundancy, done, softDone, 0);
					softDone.ReadException();
					// A setter reports the reply int tested against zero, not the value that was
					// set.
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Has the same shape as the redundancy setter and differs only in its transaction
			/// code. nMinLength travels as one int after the token.
			/// </summary>
			public bool N4313_SetCode93MinLength(int nMinLength)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// The minimum is not compared with the current maximum before it is sent, so a
					// minimum larger than the maximum goes out as is.
					done.WriteInt(nMinLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode93MinLength, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Pairs with N4313_SetCode93MinLength. Each bound goes in its own transaction, so
			/// setting both takes two round trips, and the first can succeed while the second
			/// throws or returns false.
			/// </summary>
			public bool N4313_SetCode93MaxLength(int nMaxLength)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nMaxLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode93MaxLength, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Getters with an int result return the reply int unchanged, without the zero test
			/// used by the bool methods.
			/// </summary>
			public int N4313_GetCode93Redundancy()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				// Starts at 0 only for definite assignment. A remote failure propagates as an
				// exception, so this value is never returned.
				int mResult = 0;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode93Redundancy, done, softDone, 0);
					softDone.ReadException();
					// Reads the int the remote wrote after the exception header. A reply of 3
					// comes back as 3.
					mResult = softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// The request holds only the token, and the transaction code selects the
			/// minimum-length value.
			/// </summary>
			public int N4313_GetCode93MinLength()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				int mResult = 0;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode93MinLength, done, softDone, 0);
					softDone.ReadException();
					mResult = softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Returns the maximum as the raw reply int. Reading it together with the minimum takes
			/// two separate transactions, each a snapshot of its own moment.
			/// </summary>
			public int N4313_GetCode93MaxLength()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				int mResult = 0;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode93MaxLength, done, softDone, 0);
					softDone.ReadException();
					mResult = softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the Code 128 group separator option from a bool.
			/// </summary>
			public bool N4313_SetCode128GroupSeparatorOutput(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// A bool argument is sent as an int: 1 for true and 0 for false. This matches
					// how bool replies are decoded with a zero test.
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode128GroupSeparatorOutput, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Only the transaction code distinguishes this from the Code 93 redundancy setter.
			/// Everything else, including the unchecked int argument, is identical.
			/// </summary>
			public bool N4313_SetCode128Redundancy(int nRedundancy)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode128Redundancy, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// The minimum length goes out as one int, and zero or negative values are not filtered
			/// here.
			/// </summary>
			public bool N4313_SetCode128MinLength(int nMinLength)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nMinLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode128MinLength, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// This is the maximum-length counterpart. As with Code 93, the two bounds are sent in
			/// separate transactions.
			/// </summary>
			public bool N4313_SetCode128MaxLength(int nMaxLength)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nMaxLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode128MaxLength, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Reads the group separator flag back. Any nonzero reply is reported as true.
			/// </summary>
			public bool N4313_GetCode128GroupSeparatorOutput()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// Only the token is written. The transaction code alone selects which flag the
					// remote reports.
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode128GroupSeparatorOutput, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Returns the Code 128 redundancy as the raw reply int, without the zero test.
			/// </summary>
			public int N4313_GetCode128Redundancy()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				int mResult = 0;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode128Redundancy, done, softDone, 0);
					softDone.ReadException();
					mResult = softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Returns the Code 128 minimum length exactly as the remote wrote it.
			/// </summary>
			public int N4313_GetCode128MinLength()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				int mResult = 0;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode128MinLength, done, softDone, 0);
					softDone.ReadException();
					mResult = softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Returns the Code 128 maximum length. It is read in a transaction separate from the
			/// minimum.
			/// </summary>
			public int N4313_GetCode128MaxLength()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				int mResult = 0;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode128MaxLength, done, softDone, 0);
					softDone.ReadException();
					mResult = softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Switches the EAN-8 check digit option. The bool is sent as 1 or 0, and the reply is
			/// decoded with the zero test.
			/// </summary>
			public bool N4313_SetEAN8CheckDigit(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8CheckDigit, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// The 2-digit and 5-digit addenda options have separate transaction codes, so enabling
			/// both takes two calls.
			/// </summary>
			public bool N4313_SetEAN8_2CheckAddenda(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8_2CheckAddenda, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the 5-digit addenda option. It is marshalled the same way as the 2-digit one
			/// but with its own transaction code.
			/// </summary>
			public bool N4313_SetEAN8_5CheckAddenda(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8_5CheckAddenda, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// At this layer the required flag is independent of the 2-digit and 5-digit flags,
			/// because each method sends only its own bool.
			/// </summary>
			public bool N4313_SetEAN8AddendaRequired(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// The separator option is sent as a single int, 1 or 0.
			/// </summary>
			public bool N4313_SetEAN8AddendaSeparator(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8AddendaSeparator, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// The EAN-8 redundancy is an int argument written unchanged. Only the reply's zero
			/// test shapes the result.
			/// </summary>
			public bool N4313_SetEAN8Redundancy(int nRedundancy)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8Redundancy, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Reads the EAN-8 check digit flag. A reply of 0 means false and every other value
			/// means true.
			/// </summary>
			public bool N4313_GetEAN8CheckDigit()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8CheckDigit, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Reads the 2-digit addenda flag. The request carries nothing but the token.
			/// </summary>
			public bool N4313_GetEAN8_2CheckAddenda()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8_2CheckAddenda, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Reads the 5-digit addenda flag in its own round trip, separate from the 2-digit one.
			/// </summary>
			public bool N4313_GetEAN8_5CheckAddenda()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8_5CheckAddenda, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Reads the addenda-required flag, decoded with the same nonzero test as the other
			/// flags.
			/// </summary>
			public bool N4313_GetEAN8AddendaRequired()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Reads the separator flag. Any exception from the remote surfaces through
			/// ReadException before the int is read.
			/// </summary>
			public bool N4313_GetEAN8AddendaSeparator()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8AddendaSeparator, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Returns the EAN-8 redundancy as the raw int, so it can be compared directly with the
			/// value passed to N4313_SetEAN8Redundancy.
			/// </summary>
			public int N4313_GetEAN8Redundancy()
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				int mResult = 0;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8Redundancy, done, softDone, 0);
					softDone.ReadException();
					mResult = softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the EAN-13 check digit option. It uses the same bool-as-int encoding as the
			/// EAN-8 version but a different transaction code.
			/// </summary>
			public bool N4313_SetEAN13CheckDigit(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13CheckDigit, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the EAN-13 2-digit addenda option as a 1 or 0 int.
			/// </summary>
			public bool N4313_SetEAN13_2CheckAddenda(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13_2CheckAddenda, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the EAN-13 5-digit addenda option. It is sent in a transaction separate from
			/// the 2-digit one.
			/// </summary>
			public bool N4313_SetEAN13_5CheckAddenda(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13_5CheckAddenda, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the general addenda-required flag for EAN-13 as a single int.
			/// </summary>
			public bool N4313_SetEAN13AddendaRequired(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Each BeginningWith method has its own transaction code. The prefix in the name is
			/// not sent as data; only bUse is.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith2AddendaRequired(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith2AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Like the other prefix flags, this one sends only bUse, encoded as 1 or 0.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith290AddendaRequired(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith290AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Unlike the neighbouring bool options, this takes an int, nAddenda, which is written
			/// unchanged. Values other than 0 and 1 reach the remote as given.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith378_379AddendaRequired(int nAddenda)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nAddenda);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith378_379AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// This also sends an int rather than a bool. nAddenda is not range-checked before it
			/// is written.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith414_419AddendaRequired(int nAddenda)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nAddenda);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith414_419AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// This is the third int-valued prefix option, marshalled exactly like the two before
			/// it.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith434_439AddendaRequired(int nAddenda)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nAddenda);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith434_439AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// This prefix option is a bool again, sent as 1 or 0.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith977AddendaRequired(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith977AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sends the bool for this prefix in its own transaction. The reply's zero test gives
			/// the result.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith978AddendaRequired(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith978AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// This is the last prefix flag and follows the same bool-as-int encoding.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith979AddendaRequired(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith979AddendaRequired, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the EAN-13 addenda separator option as a single 1 or 0 int.
			/// </summary>
			public bool N4313_SetEAN13AddendaSeparator(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13AddendaSeparator, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// The EAN-13 redundancy is sent as an unchecked int, like the EAN-8, Code 93 and Code
			/// 128 redundancy setters.
			/// </summary>
			public bool N4313_SetEAN13Redundancy(int nRedundancy)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13Redundancy, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the ISBN translate option. Its reformat and 13-digit conversion options are
			/// separate calls with separate codes.
			/// </summary>
			public bool N4313_SetEAN13ISBNTranslate(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISBNTranslate, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the ISBN 13-digit conversion option independently of the translate flag. This
			/// method sends only its own bool.
			/// </summary>
			public bool N4313_SetEAN13ISBNConvertTo13Digit(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISBNConvertTo13Digit, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the ISBN reformat option as a 1 or 0 int.
			/// </summary>
			public bool N4313_SetEAN13ISBNReformat(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISBNReformat, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the ISSN translate option. It is marshalled exactly like the ISBN translate
			/// setter, differing only in its transaction code.
			/// </summary>
			public bool N4313_SetEAN13ISSNTranslate(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISSNTranslate, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function

			/// <summary>
			/// Sets the ISSN reformat option. No method here keeps state, so at this layer calls
			/// can be made in any order, each one a complete round trip.
			/// </summary>
			public bool N4313_SetEAN13ISSNReformat(bool bUse)
			{
				Android.OS.Parcel done = Android.OS.Parcel.Obtain();
				Android.OS.Parcel softDone = Android.OS.Parcel.Obtain();
				bool mResult = false;
				try
				{
					done.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					done.WriteInt(bUse == true ? 1 : 0);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISSNReformat, done, softDone, 0);
					softDone.ReadException();
					mResult = 0 != softDone.ReadInt();
				}
				finally
				{
					softDone.Recycle();
					done.Recycle();
				}
				return mResult;
			}//end function
		}//end proxy class
	}//end stub interface
}//end namespace
