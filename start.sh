#!/usr/bin/env bash
# Builds what is needed and starts the program under Mono with the stand-ins attached: the board
# on /dev/ttyUSB0 and the optical chopper on /dev/ttyUSB1, each the far end of a socat pty pair.
# Without a display it runs under xvfb-run. Usage: ./start.sh [--no-chopper]
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo Jallatia.csproj > /dev/null
dotnet build -v q -nologo stubs/BoardStandIn/BoardStandIn.csproj > /dev/null
mkdir -p obj
gcc -shared -fPIC -o obj/libptyfix.so stubs/ptyfix/ptyfix.c -ldl

pids=()
cleanup() { kill "${pids[@]}" 2>/dev/null || true; rm -f /dev/ttyUSB0 /dev/ttyUSB1; }
trap cleanup EXIT

line() { # line <program end> <stand-in end>
    socat "pty,raw,echo=0,link=$1" "pty,raw,echo=0,link=$2" & pids+=($!)
    for _ in $(seq 50); do [ -e "$1" ] && [ -e "$2" ] && return; sleep 0.1; done
}
line /dev/ttyUSB0 /tmp/jallatia-board
mono stubs/BoardStandIn/bin/Debug/net48/BoardStandIn.exe arran /tmp/jallatia-board & pids+=($!)
if [ "${1:-}" != "--no-chopper" ]; then
    line /dev/ttyUSB1 /tmp/jallatia-chopper
    mono stubs/BoardStandIn/bin/Debug/net48/BoardStandIn.exe chopper /tmp/jallatia-chopper & pids+=($!)
fi

run=(env MONO_IOMAP=all LD_PRELOAD="$PWD/obj/libptyfix.so" mono bin/Debug/net48/Jallatia.exe)
if [ -n "${DISPLAY:-}" ]; then "${run[@]}"; else xvfb-run -a -s "-screen 0 1400x900x24" "${run[@]}"; fi
