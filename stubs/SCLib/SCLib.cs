// Stand-in for SCLib, the outside smart-card library that Form1 calls. Only the members Form1
// uses, written from its calls; the work is done by pcsc-lite (Debian's libpcsclite.so.1), where
// on 64-bit Linux DWORD, LONG and the context and card handles are 8 bytes, hence IntPtr.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace SCLib
{
  public enum SCardContextScope { SCARD_SCOPE_SYSTEM = 2 }

  public enum SCardAccessMode { SCARD_SHARE_EXCLUSIVE = 1 }

  public enum SCardProtocolIdentifiers { SCARD_PROTOCOL_T1 = 2 }

  public enum SCardDisposition { SCARD_LEAVE_CARD = 0 }

  [Flags]
  public enum SCStates { SCARD_STATE_UNAWARE = 0, SCARD_STATE_PRESENT = 0x20 }

  public struct SCStateInfo
  {
    public string sReaderName;
    public SCStates nCurrentState;
    public SCStates nEventState;
    public byte[] vbATR;
  }

  public class SCardException : Exception
  {
    public SCardException(string call, long code) : base(call + " failed with 0x" + code.ToString("X8")) {}
  }

  public class SCResMgr
  {
    internal IntPtr Context = IntPtr.Zero;

    public void EstablishContext(SCardContextScope scope)
    {
      PCSC.Check("SCardEstablishContext", PCSC.SCardEstablishContext((IntPtr)scope, IntPtr.Zero, IntPtr.Zero, out Context));
    }

    /// <summary>
    /// Harmless when no context is held.
    /// </summary>
    public void ReleaseContext()
    {
      if (Context == IntPtr.Zero) return;
      IntPtr context = Context;
      Context = IntPtr.Zero;
      PCSC.Check("SCardReleaseContext", PCSC.SCardReleaseContext(context));
    }

    /// <summary>
    /// Adds the name of each reader; with no reader the list stays as it is.
    /// </summary>
    public void ListReaders(List<string> readerNames)
    {
      IntPtr length = IntPtr.Zero;
      byte[] names = null;
      IntPtr rv = PCSC.SCardListReaders(Context, null, null, ref length);
      if (rv == IntPtr.Zero)
      {
        names = new byte[length.ToInt64()];
        rv = PCSC.SCardListReaders(Context, null, names, ref length);
      }
      if (rv.ToInt64() == PCSC.SCARD_E_NO_READERS_AVAILABLE) return;
      PCSC.Check("SCardListReaders", rv);
      foreach (string name in Encoding.ASCII.GetString(names, 0, (int)length).Split('\0'))
      {
        if (name.Length > 0) readerNames.Add(name);
      }
    }

    /// <summary>
    /// Sets the reader's event state and its card's ATR.
    /// </summary>
    public void GetStatusChange(int timeout, ref SCStateInfo info)
    {
      PCSC.ReaderState[] states = { new PCSC.ReaderState() };
      states[0].szReader = info.sReaderName;
      states[0].dwCurrentState = (IntPtr)(long)info.nCurrentState;
      states[0].rgbAtr = new byte[PCSC.MAX_ATR_SIZE];
      PCSC.Check("SCardGetStatusChange", PCSC.SCardGetStatusChange(Context, (IntPtr)timeout, states, (IntPtr)1));
      info.nEventState = (SCStates)states[0].dwEventState.ToInt64();
      info.vbATR = new byte[states[0].cbAtr.ToInt64()];
      Array.Copy(states[0].rgbAtr, info.vbATR, info.vbATR.Length);
    }
  }

  public class SCReader
  {
    SCResMgr _ResMgr;
    IntPtr _Card = IntPtr.Zero;
    IntPtr _Protocol = IntPtr.Zero;

    public SCReader(SCResMgr resMgr)
    {
      _ResMgr = resMgr;
    }

    public void Connect(string readerName, SCardAccessMode mode, SCardProtocolIdentifiers protocols)
    {
      PCSC.Check("SCardConnect", PCSC.SCardConnect(_ResMgr.Context, readerName, (IntPtr)mode, (IntPtr)protocols, out _Card, out _Protocol));
    }

    public void BeginTransaction()
    {
      PCSC.Check("SCardBeginTransaction", PCSC.SCardBeginTransaction(_Card));
    }

    public void EndTransaction(SCardDisposition disposition)
    {
      PCSC.Check("SCardEndTransaction", PCSC.SCardEndTransaction(_Card, (IntPtr)disposition));
    }

    public void Disconnect(SCardDisposition disposition)
    {
      PCSC.Check("SCardDisconnect", PCSC.SCardDisconnect(_Card, (IntPtr)disposition));
    }

    /// <summary>
    /// Sends a command APDU; the reply holds the response's bytes with SW1 SW2 at its end.
    /// </summary>
    public void Transmit(byte[] send, out byte[] recv)
    {
      PCSC.IoRequest sendPci = new PCSC.IoRequest();
      sendPci.dwProtocol = _Protocol;
      sendPci.cbPciLength = (IntPtr)Marshal.SizeOf(typeof(PCSC.IoRequest));
      byte[] buffer = new byte[PCSC.MAX_BUFFER_SIZE];
      IntPtr length = (IntPtr)buffer.Length;
      PCSC.Check("SCardTransmit", PCSC.SCardTransmit(_Card, ref sendPci, send, (IntPtr)send.Length, IntPtr.Zero, buffer, ref length));
      recv = new byte[length.ToInt64()];
      Array.Copy(buffer, recv, recv.Length);
    }
  }

  static class PCSC
  {
    const string Lib = "libpcsclite.so.1";
    internal const long SCARD_E_NO_READERS_AVAILABLE = 0x8010002E;
    internal const int MAX_ATR_SIZE = 33;
    internal const int MAX_BUFFER_SIZE = 264;

    [StructLayout(LayoutKind.Sequential)]
    internal struct ReaderState
    {
      [MarshalAs(UnmanagedType.LPStr)] public string szReader;
      public IntPtr pvUserData;
      public IntPtr dwCurrentState;
      public IntPtr dwEventState;
      public IntPtr cbAtr;
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_ATR_SIZE)] public byte[] rgbAtr;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct IoRequest
    {
      public IntPtr dwProtocol;
      public IntPtr cbPciLength;
    }

    internal static void Check(string call, IntPtr rv)
    {
      if (rv != IntPtr.Zero) throw new SCardException(call, rv.ToInt64());
    }

    [DllImport(Lib)]
    internal static extern IntPtr SCardEstablishContext(IntPtr dwScope, IntPtr pvReserved1, IntPtr pvReserved2, out IntPtr phContext);
    [DllImport(Lib)]
    internal static extern IntPtr SCardReleaseContext(IntPtr hContext);
    [DllImport(Lib)]
    internal static extern IntPtr SCardListReaders(IntPtr hContext, string mszGroups, byte[] mszReaders, ref IntPtr pcchReaders);
    [DllImport(Lib)]
    internal static extern IntPtr SCardGetStatusChange(IntPtr hContext, IntPtr dwTimeout, [In, Out] ReaderState[] rgReaderStates, IntPtr cReaders);
    [DllImport(Lib)]
    internal static extern IntPtr SCardConnect(IntPtr hContext, string szReader, IntPtr dwShareMode, IntPtr dwPreferredProtocols, out IntPtr phCard, out IntPtr pdwActiveProtocol);
    [DllImport(Lib)]
    internal static extern IntPtr SCardBeginTransaction(IntPtr hCard);
    [DllImport(Lib)]
    internal static extern IntPtr SCardEndTransaction(IntPtr hCard, IntPtr dwDisposition);
    [DllImport(Lib)]
    internal static extern IntPtr SCardDisconnect(IntPtr hCard, IntPtr dwDisposition);
    [DllImport(Lib)]
    internal static extern IntPtr SCardTransmit(IntPtr hCard, ref IoRequest pioSendPci, byte[] pbSendBuffer, IntPtr cbSendLength, IntPtr pioRecvPci, byte[] pbRecvBuffer, ref IntPtr pcbRecvLength);
  }
}
