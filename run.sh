#!/usr/bin/env bash
# bash run.sh test   builds SmartCardToKbd and runs its tests on a private Xvfb display
# bash run.sh start  builds it and starts it on $DISPLAY, in the current folder
# Installs what is missing from Debian's packages first; NuGet restores the rest. Builds the
# User32 stand-in and starts pcscd (with the vpcd virtual readers) when it isn't running, and
# stops what it started on exit.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
sudo=; [ "$(id -u)" = 0 ] || sudo=sudo

missing=()
for package in mono-devel libmono-system-windows-forms4.0-cil xvfb pcscd vsmartcard-vpcd libxtst-dev gcc; do
  dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
done
if [ ${#missing[@]} -gt 0 ]; then
  $sudo apt-get update -q
  DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q "${missing[@]}"
fi

mkdir -p "$root/stubs/user32/bin"
gcc -shared -fPIC -o "$root/stubs/user32/bin/libUser32.so" "$root/stubs/user32/user32.c" -lXtst -lX11
export LD_LIBRARY_PATH="$root/stubs/user32/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
started=()
trap 'kill "${started[@]}" 2>/dev/null || true; rm -f "${displayfile:-}"' EXIT
if [ ! -S /run/pcscd/pcscd.comm ]; then
  $sudo pcscd --foreground >/dev/null 2>&1 &
  started+=($!)
  while [ ! -S /run/pcscd/pcscd.comm ]; do sleep 0.1; done
fi

case "${1:-}" in
  test)
    dotnet build "$root/tests/SmartCardToKbd.Tests"
    displayfile=$(mktemp)
    Xvfb -displayfd 3 -screen 0 1280x1024x24 3>"$displayfile" >/dev/null 2>&1 &
    started+=($!)
    while [ ! -s "$displayfile" ]; do sleep 0.1; done
    cd "$root/tests/SmartCardToKbd.Tests/bin/Debug/net48"
    DISPLAY=:$(cat "$displayfile") timeout -k 10 300 mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
      SmartCardToKbd.Tests.dll -noappdomain -parallel none
    ;;
  start)
    : "${DISPLAY:?needs an X display: a desktop, or Xvfb :1 & with DISPLAY=:1}"
    dotnet build "$root/src"
    mono "$root/src/bin/Debug/net48/SmartCardToKbd.exe"
    ;;
  *)
    echo "usage: bash run.sh test|start" >&2
    exit 2
    ;;
esac
