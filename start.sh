#!/usr/bin/env bash
# Starts the forecast stand-in with a forecast file and the example at a location; stops the server when the example ends.
# bash start.sh [forecast file] [latitude] [longitude]
set -e
file=$(realpath "${1:-$(dirname "$0")/stubs/ForecastServer/forecast.json}")
cd "$(dirname "$0")"
port=${PORT:-8931}
dotnet build -v q --nologo stubs/ForecastServer
dotnet build -v q --nologo example
dotnet stubs/ForecastServer/bin/Debug/net10.0/ForecastServer.dll "$file" "$port" &
server=$!
trap 'kill $server' EXIT
until curl -s -o /dev/null "http://127.0.0.1:$port/"; do kill -0 $server; sleep 0.2; done
dotnet example/bin/Debug/net10.0/Example.dll "http://127.0.0.1:$port/forecast/" "${2:-47.61}" "${3:--122.33}"
