#!/usr/bin/env bash
# Starts one of the programs as on the handheld: ./start.sh updater | ./start.sh tpd
# Builds, installs into the device's folders (/application/tpd, /windows) and runs the program
# under Mono on an Xvfb screen of the device's size (240x320), display $TPD_DISPLAY (default :99).
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
app=/application/tpd
display=${TPD_DISPLAY:-:99}

dotnet build "$root/Tundra.slnx" -v q -nologo
mkdir -p "$app/rcv" "$app/inbox" /windows
cp "$root"/001_TundraUpdate/bin/Debug/net48/* "$app/"
cp "$root/stubs/wceload/wceload.exe" /windows/wceload.exe

if [ ! -e "/tmp/.X11-unix/X${display#:}" ]; then
    Xvfb "$display" -screen 0 240x320x24 >/dev/null 2>&1 &
    sleep 1
fi
export DISPLAY=$display MONO_IOMAP=all
cd "$app"
case "${1:-}" in
    updater) exec mono TundraUpdate.exe ;;
    *) echo "usage: $0 updater" >&2; exit 2 ;;
esac
