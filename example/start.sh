#!/usr/bin/env bash
# Starts the score server stand-in on 127.0.0.1:5080, seeds one high score, then runs the example
# host with the standard proxy setting pointed at the server.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -nologo -v q >/dev/null
dotnet build stubs/ScoreServer/ScoreServer.csproj -nologo -v q >/dev/null
dotnet stubs/ScoreServer/bin/Debug/net10.0/ScoreServer.dll 5080 >/dev/null &
server=$!
trap 'kill $server' EXIT
proxy=http://127.0.0.1:5080
until curl -s -o /dev/null -x $proxy http://scoreserver.example/brains/; do sleep 0.2; done
curl -s -o /dev/null -x $proxy http://scoreserver.example/brains/4/400
http_proxy=$proxy dotnet example/bin/Debug/net10.0/Example.dll
