#!/usr/bin/env bash
# Starts the game: the highscore server stand-in on 127.0.0.1, then the example, which reads the
# typed commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${PORT:-5080}"
# The save folder, as Application.persistentDataPath has it; the server's data file is kept beside it.
export GAME_DATA_PATH="${GAME_DATA_PATH:-$HOME/game-data}"
mkdir -p "$GAME_DATA_PATH"
dotnet build Survival.sln -v quiet -nologo > /dev/null
dotnet stubs/HighscoreServer/bin/Debug/net10.0/HighscoreServer.dll "$PORT" "${GAME_DATA_PATH%/}-server.json" > /dev/null &
SERVER=$!
trap 'kill $SERVER' EXIT
sleep 1
export HIGHSCORE_SERVER="http://127.0.0.1:$PORT/survive/"
dotnet example/bin/Debug/net10.0/Example.dll
