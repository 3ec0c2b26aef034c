#!/usr/bin/env bash
# The start: builds, starts the stand-in servers in the background, waits until the hall and game
# servers listen, runs the example (which connects to them), and stops the servers when it ends.
set -e
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build stubs/Servers -v q -nologo -clp:NoSummary
dotnet build example -v q -nologo -clp:NoSummary
dotnet stubs/Servers/bin/Debug/net10.0/Servers.dll < /dev/null &
servers=$!
trap 'kill $servers 2>/dev/null' EXIT
for key in hall game; do
	port=$(sed -n "s/^$key=.*:\([0-9]*\) *$/\1/p" src/settings.txt)
	for i in $(seq 100); do
		(exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break
		sleep 0.1
	done
done
dotnet example/bin/Debug/net10.0/Example.dll "$@"
