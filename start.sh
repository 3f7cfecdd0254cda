#!/usr/bin/env bash
# Starts one of the programs as on the handheld: ./start.sh updater | ./start.sh tpd
# Builds, installs into the device's folders (/application/tpd, /windows) and runs the program
# under Mono on an Xvfb screen of the device's size (240x320), display $TPD_DISPLAY (default :99).
# For tpd it also starts the carrier's services stand-in and the COM4 printer stand-in.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
app=/application/tpd
display=${TPD_DISPLAY:-:99}
port=${TPD_SERVER_PORT:-8081}
server=${TPD_SERVER_DIR:-/tmp/tpd-server}
printer=${TPD_PRINTER_FILE:-/tmp/tpd-printer.txt}
export TPD_SCANNER_FILE=${TPD_SCANNER_FILE:-/tmp/tpd-scanner.txt}

dotnet build "$root/Tundra.slnx" -v q -nologo
mkdir -p "$app/rcv" "$app/inbox" /windows
# the program's settings file, TPD.exe.config, is the device's own: the build's is not copied
install_program() {
    find "$1" -maxdepth 1 -type f ! -name '*.config' -exec cp {} "$app/" \;
}
install_program "$root/001_TundraUpdate/bin/Debug/net48"
cp "$root/stubs/wceload/wceload.exe" /windows/wceload.exe

# Sets one key of TPD.exe.config, the driver program's settings.
setting() {
    local config=$app/TPD.exe.config
    grep -q "<appSettings>" "$config" 2>/dev/null || printf '<configuration>\n\t<appSettings>\n\t</appSettings>\n</configuration>\n' > "$config"
    if grep -q "key=\"$1\"" "$config"; then
        sed -i "s|<add key=\"$1\" value=\"[^\"]*\" />|<add key=\"$1\" value=\"$2\" />|" "$config"
    else
        sed -i "s|</appSettings>|\t<add key=\"$1\" value=\"$2\" />\n\t</appSettings>|" "$config"
    fi
}

stop_previous() {
    if [ -f "$1" ]; then
        kill -- "-$(cat "$1")" 2>/dev/null || true
        rm -f "$1"
    fi
}

if [ "${1:-}" = tpd ]; then
    install_program "$root/002_Tundra/bin/Debug/net48"
    cp "$root"/002_Tundra/inbox/* "$app/inbox/"
    setting URL "http://127.0.0.1:$port/tpd/"
    setting TODurl "http://127.0.0.1:$port/tod/"

    stop_previous /tmp/tpd-server.pid
    mkdir -p "$server/data" "$server/updates"
    setsid mono "$root/stubs/TPDServer/bin/Debug/net48/TPDServer.exe" "$port" "$server/data" "$server/updates" >> "$server/server.log" 2>&1 &
    echo $! > /tmp/tpd-server.pid

    stop_previous /tmp/tpd-printer.pid
    setsid "$root/stubs/printer/printer.sh" "$app/COM4" "$printer" >/dev/null 2>&1 &
    echo $! > /tmp/tpd-printer.pid
    touch "$TPD_SCANNER_FILE"
fi

# the device's screen: every form full-screen, as on the handheld (matchbox, no title bars)
if [ ! -e "/tmp/.X11-unix/X${display#:}" ]; then
    Xvfb "$display" -screen 0 240x320x24 >/dev/null 2>&1 &
    sleep 1
    DISPLAY=$display matchbox-window-manager -use_titlebar no >/dev/null 2>&1 &
fi
# A DejaVu Sans whose line is no taller than Font.Height: without it Mono draws no text on 18- and
# 20-px buttons (see stubs/fonts/fit-dejavu.py).
/usr/bin/python3 "$root/stubs/fonts/fit-dejavu.py" /tmp/tpd-fonts
export FONTCONFIG_FILE=/tmp/tpd-fonts/fonts.conf
export DISPLAY=$display MONO_IOMAP=all LD_PRELOAD=$app/libttymodem.so
cd "$app"
case "${1:-}" in
    updater) exec mono TundraUpdate.exe ;;
    tpd) exec mono TPD.exe ;;
    *) echo "usage: $0 updater|tpd" >&2; exit 2 ;;
esac
