#!/usr/bin/env bash
# Brings up the server stand-in on 127.0.0.1:5080 (its users in credit-server-users.json) and the player; the server
# stops when the player ends.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/Player/Player.csproj -v q -nologo >/dev/null
dotnet build stubs/CreditServer/CreditServer.csproj -v q -nologo >/dev/null
dotnet stubs/CreditServer/bin/Debug/net10.0/CreditServer.dll 5080 credit-server-users.json > "${SERVER_LOG:-/tmp/credit-server.log}" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet example/Player/bin/Debug/net10.0/Player.dll
