#!/usr/bin/env bash
# Starts the stand-in office web server and message server on 127.0.0.1, points the program's settings at them
# and starts the program (under Xvfb when no display is set). Usage: ./start.sh [user@#@sha1-of-password]
# Optional environment: WEB_PORT (8080), MSG_PORT (9000), MIS_DATA (a copy of stubs/MisServer/data).
set -euo pipefail
cd "$(dirname "$0")"
WEB_PORT=${WEB_PORT:-8080}; MSG_PORT=${MSG_PORT:-9000}; MIS_DATA=${MIS_DATA:-/tmp/misdata}
dotnet build stubs/MisServer/MisServer.csproj -o /tmp/misserver-build >/dev/null
dotnet build src/SYBELOR.csproj >/dev/null
[ -d "$MIS_DATA" ] || cp -r stubs/MisServer/data "$MIS_DATA"
mono /tmp/misserver-build/MisServer.exe "$WEB_PORT" "$MSG_PORT" "$MIS_DATA" &
trap 'kill $! 2>/dev/null' EXIT
cd src/bin/Debug/net48
sqlite3 jalnevik.mdb "update all_around_value set text_1='127.0.0.1:$WEB_PORT' where inner_id=100121;
  update all_around_value set text_1='127.0.0.1',text_2='$MSG_PORT' where inner_id=100122"
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono SYBELOR.exe "$@"; else xvfb-run -a mono SYBELOR.exe "$@"; fi
