#!/usr/bin/env bash
# Starts the game: the highscore server stand-in on 127.0.0.1, then the example, which reads the
# typed commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${PORT:-5080}"
dotnet build Survival.sln -v quiet -nologo > /dev/null
dotnet stubs/HighscoreServer/bin/Debug/net10.0/HighscoreServer.dll "$PORT" > /dev/null &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 1
export HIGHSCORE_SERVER="http://127.0.0.1:$PORT/survive/"
# The stand-in keeps its data in memory only, so the save starts anew with it.
export GAME_DATA_PATH="${GAME_DATA_PATH:-$(mktemp -d)}"
dotnet example/bin/Debug/net10.0/Example.dll
