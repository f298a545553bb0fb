#!/usr/bin/env python3
# Stand-in for a contactless card on Debian's virtual reader (vsmartcard-vpcd under pcscd).
# usage: python3 stubs/card.py ATR [UID [PORT]]   ATR and UID in hex; no UID, or "", refuses GET DATA
# Lays the card on the reader listening on 127.0.0.1:PORT (35963 is "Virtual PCD 00 00", 35964
# "Virtual PCD 00 01"); stopping it (Ctrl+C) takes the card away.
# vpcd protocol: each message, both ways, is a 2-byte big-endian length and then the bytes.
import socket
import struct
import sys

GET_UID = bytes.fromhex("FFCA000000")


def main():
  atr = bytes.fromhex(sys.argv[1])
  uid = bytes.fromhex(sys.argv[2]) if len(sys.argv) > 2 else b""
  port = int(sys.argv[3]) if len(sys.argv) > 3 else 35963
  reader = socket.create_connection(("127.0.0.1", port))
  while True:
    message = receive(reader, struct.unpack(">H", receive(reader, 2))[0])
    if len(message) == 1:
      # 0x00 power off, 0x01 power on and 0x02 reset get no reply; 0x04 asks for the ATR.
      if message[0] == 0x04:
        send(reader, atr)
    elif message == GET_UID:
      send(reader, uid + b"\x90\x00" if uid else b"\x6a\x81")
    else:
      send(reader, b"\x6d\x00")


def receive(reader, length):
  data = b""
  while len(data) < length:
    chunk = reader.recv(length - len(data))
    if not chunk:
      sys.exit(0)
    data += chunk
  return data


def send(reader, data):
  reader.sendall(struct.pack(">H", len(data)) + data)


if __name__ == "__main__":
  try:
    main()
  except KeyboardInterrupt:
    pass
