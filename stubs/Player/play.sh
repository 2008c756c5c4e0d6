#!/usr/bin/env bash
# Starts the player (the stand-in for the Unity host): builds if needed, serves stubs/params (the game-params
# server's stand-in) on 127.0.0.1 for the run, points DGPARAMS_URL at it and runs the player under Mono.
# Arguments go to the player: --data DIR (PlayerPrefs folder), --width N --height N (screen).
set -euo pipefail
cd "$(dirname "$0")/../.."
dotnet build -nologo -v q stubs/Player/Player.csproj > /dev/null
port="${PARAMS_PORT:-8765}"
python3 -m http.server "$port" --bind 127.0.0.1 --directory stubs/params > /dev/null 2>&1 &
server=$!
trap 'kill $server 2> /dev/null' EXIT
sleep 0.5
echo "params and icon served at http://127.0.0.1:$port/ (icon: http://127.0.0.1:$port/icon.png)"
case "${LANG:-}" in *UTF-8*|*utf8*) ;; *) export LANG=C.UTF-8 ;; esac
DGPARAMS_URL="http://127.0.0.1:$port/gameserver/app/v1/gameParam/YOUR_APP_ID" mono stubs/Player/bin/Debug/Player.exe "$@"
